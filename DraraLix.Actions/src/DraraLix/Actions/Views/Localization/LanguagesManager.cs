using System.Globalization;
using System.Windows;
using System.Windows.Markup;

namespace DraraLix.Resources.Localization
{
    /// <summary>
    /// The culture the screens are shown in: the configured default language, else the current
    /// culture.
    /// </summary>
    internal static class LanguagesManager
    {
        internal static CultureInfo GetCulture(string name)
        {
            return string.IsNullOrEmpty(name) ? CultureInfo.CurrentCulture : new CultureInfo(name);
        }

        /// <summary>
        /// Formats the element's bindings in the current culture.
        /// </summary>
        internal static void LocalizeWindow(FrameworkElement element)
        {
            element.SetCulture(CultureInfo.CurrentCulture);
        }

        internal static void SetCulture(this FrameworkElement element, CultureInfo culture)
        {
            element.Language = XmlLanguage.GetLanguage(culture.IetfLanguageTag);
        }
    }
}
