// Small replacement for the publisher's localization manager (TeltaNix.Localization.LocalizationManager).
using System.Globalization;

namespace TeltaNix.Localization
{
    public class LocalizationManager
    {
        public static readonly LocalizationManager instance = new LocalizationManager();

        public bool IsReady() { return true; }

        // True when the system's UI language is Chinese.
        public bool IsChinese() { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh"; }
    }
}
