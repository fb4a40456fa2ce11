// Stand-in for the Android platform (Mono.Android): Org.Json (imported by the app; nothing of it is called).
namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        public JSONObject() { }
    }
}
