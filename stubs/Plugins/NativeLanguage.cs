// Stand-in for the native language plugin (NativeLanguage.currentLanguage): the language code of this
// machine's UI culture, e.g. "ja", "en", "ko", "zh-Hans", "zh-Hant".
using System.Globalization;

public static class NativeLanguage
{
    public static string currentLanguage
    {
        get
        {
            var culture = CultureInfo.CurrentUICulture;
            if (culture.TwoLetterISOLanguageName != "zh") return culture.TwoLetterISOLanguageName;
            var name = culture.Name;
            return name.Contains("Hant") || name.EndsWith("TW") || name.EndsWith("HK") || name.EndsWith("MO") ? "zh-Hant" : "zh-Hans";
        }
    }
}
