// Stand-in for the Android platform (Mono.Android): Java.IO (File names a path of System.IO).
using Android.Runtime;

namespace Java.IO
{
    public interface ISerializable : IJavaObject { }

    public class File : Java.Lang.Object, ISerializable
    {
        readonly string path;

        public File(string pathname) { path = pathname; }

        public string AbsolutePath => System.IO.Path.GetFullPath(path);

        public override string ToString() => path;
    }
}
