/*
 * Sets the localization language once in Awake. A non-empty forcedLanguage wins; otherwise iPhone
 * players use the native language code and other platforms use Unity's system language.
 */
using UnityEngine;

public class AppLocalization : MonoBehaviour
{
    public string forcedLanguage;

    string GetCurrentLanguage()
    {
        if (!string.IsNullOrEmpty(forcedLanguage))
        {
            return forcedLanguage;
        }

        // On iPhone, ja maps to Japanese, both zh-Hans and zh-Hant map to SimplifiedChinese, and
        // ko and every other code map to English.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            var lang = NativeLanguage.currentLanguage;
            if (lang == "ja")
            {
                return "Japanese";
            }
            else if (lang == "zh-Hans")
            {
                return "SimplifiedChinese";
            }
            else if (lang == "zh-Hant")
            {
                return "SimplifiedChinese";
            }
            else if (lang == "ko")
            {
                return "English";
            }
            else
            {
                return "English";
            }
        }
        else
        {
            // Other platforms follow the same mapping on SystemLanguage, and any unlisted language
            // falls back to English.
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                return "Japanese";
            }
            else if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                return "SimplifiedChinese";
            }
            else if (Application.systemLanguage == SystemLanguage.Korean)
            {
                return "English";
            }
            else
            {
                return "English";
            }
        }
    }

    void Awake()
    {
        Localization.language = GetCurrentLanguage();
    }
}
