// Stand-in for the Android platform (Mono.Android): Android.OS (IBinder, Build, Process, Environment).
using System;
using Android.App;

namespace Android.OS
{
    public interface IBinder : Android.Runtime.IJavaObject { }

    public enum BuildVersionCodes { O = 26, P = 28 }

    public static class Build
    {
        public static string Manufacturer => "LorlaLix host";

        public static class VERSION
        {
            /// <summary>
            /// Always API 28 (P) here, while a device reports its own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;

        // 自プロセスを終えると全アクティビティを閉じる
        public static void KillProcess(int pid)
        {
            if (pid == MyPid()) AndroidHost.Kill();
        }
    }

    public static class Environment
    {
        // 外部ストレージ: データフォルダ (Personal) の下の sdcard
        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "sdcard"));
    }
}
