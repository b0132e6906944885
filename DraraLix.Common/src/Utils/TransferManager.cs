using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Common.Utils
{
    /// <summary>
    /// Keeps, per language (IETF tag), the lookup of source categories (the source types by name) that the
    /// screens build once before they load their data.
    /// </summary>
    public static class TransferManager
    {
        private static readonly ConcurrentDictionary<string, IDictionary<SourceType, string>> SourceCategories =
            new ConcurrentDictionary<string, IDictionary<SourceType, string>>();

        public static bool SourceCategoriesLookupExists(string languageTag)
        {
            return SourceCategories.ContainsKey(languageTag);
        }

        public static void BuildSourceCategoriesLookup(string languageTag)
        {
            SourceCategories[languageTag] = Enum.GetValues(typeof(SourceType)).Cast<SourceType>().ToDictionary(t => t, t => t.ToString());
        }
    }
}
