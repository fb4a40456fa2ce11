// Stand-in for the Android platform (Mono.Android): Java.Util.Locale.
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country) { Language = language.ToLowerInvariant(); Country = country.ToUpperInvariant(); }

        public string Language { get; }
        public string Country { get; }

        /// <summary>
        /// Fixed at zh_CN here, not taken from the device's locale.
        /// </summary>
        public static Locale Default { get; set; } = new Locale("zh", "CN");

        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}
