using System.Collections.Generic;
using System.Globalization;
using DraraLix.Scada.Resources;

namespace DraraLix.Scada
{
    /// <summary>
    /// The languages the module's strings come in, and the switch of their resource culture.
    /// </summary>
    internal static class LocaleHelper
    {
        /// <summary>The module's strings ship in English only (the neutral resources).</summary>
        public static readonly IList<string> SupportedCultures = new List<string> { "en" };

        public static void UpdateResourceManager(string twoLetterLanguageName)
        {
            ModuleStrings.Culture = new CultureInfo(twoLetterLanguageName);
        }
    }
}
