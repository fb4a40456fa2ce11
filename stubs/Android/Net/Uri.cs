// Stand-in for the Android platform (Mono.Android): Android.Net.Uri (parsed with System.Uri where it is absolute).
using Android.OS;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;
        readonly System.Uri parsed;

        Uri(string text)
        {
            this.text = text;
            System.Uri.TryCreate(text, System.UriKind.Absolute, out parsed);
        }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);

        public string Scheme => parsed?.Scheme;
        public string Host => parsed?.Host;
        /// <summary>
        /// Non-file paths stay escaped here; Android decodes them.
        /// </summary>
        public string Path => parsed == null ? text : parsed.IsFile ? parsed.LocalPath : parsed.AbsolutePath;

        public override string ToString() => text;
    }
}
