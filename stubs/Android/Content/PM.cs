// Stand-in for the Android platform (Mono.Android): Android.Content.PM (permissions, orientation, package info).
using System;
using Android.App;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation { Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    [Flags]
    public enum PackageInfoFlags { Activities = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    // 名前と版は Properties/AndroidManifest.xml から
    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            // Only this app's own package is known here, and any other name throws. Android finds
            // any installed package, and flags are ignored here.
            if (packageName != AndroidHost.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { VersionName = AndroidHost.ManifestValue("versionName") };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
