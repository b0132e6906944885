using System.Globalization;

namespace DraraLix.Runtime
{
    /// <summary>
    /// Switches the language of the runtime's texts.
    /// </summary>
    internal static class LanguageManager
    {
        public static void ChangeLanguage(string cultureName)
        {
            CultureInfo culture = CultureInfo.GetCultureInfo(cultureName);
            Resources.ModuleStrings.Culture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
