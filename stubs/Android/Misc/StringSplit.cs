// Stand-in for the Android platform: Xamarin.Android's base class library has
// string.Split(string separator, StringSplitOptions options = None), which .NET Framework 4.8 lacks.
namespace System
{
    public static class XamarinStringExtensions
    {
        public static string[] Split(this string text, string separator, StringSplitOptions options = StringSplitOptions.None)
        {
            return text.Split(new[] { separator }, options);
        }
    }
}
