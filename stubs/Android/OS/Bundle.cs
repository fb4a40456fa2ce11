// Stand-in for the Android platform (Mono.Android): Android.OS.Bundle and BaseBundle, a keyed store of values.
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable : Android.Runtime.IJavaObject { }

    public class BaseBundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        internal void PutObject(string key, object value) { lock (map) map[key] = value; }
        internal object Value(string key) { lock (map) return map.TryGetValue(key, out var v) ? v : null; }

        public bool ContainsKey(string key) { lock (map) return map.ContainsKey(key); }
        public void Remove(string key) { lock (map) map.Remove(key); }

        public void PutString(string key, string value) => PutObject(key, value);
        public string GetString(string key) => Value(key) as string;

        // 値を Java オブジェクトとして返す (文字列は Java.Lang.String)
        public Java.Lang.Object Get(string key)
        {
            var v = Value(key);
            return v as Java.Lang.Object ?? (v is string s ? new Java.Lang.String(s) : null);
        }
    }

    public class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }

        /// <summary>
        /// The list is stored as given and comes back as the same instance, unlike Mono.Android,
        /// which copies it into a Java list.
        /// </summary>
        public void PutStringArrayList(string key, IList<string> value) => PutObject(key, value);
        public IList<string> GetStringArrayList(string key) => Value(key) as IList<string>;
    }

    public sealed class PersistableBundle : BaseBundle { }
}
