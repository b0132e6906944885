/*
 * Small extension helpers: a culture-independent numeric check, a recursive tree flattener, and
 * two regex filters that strip unwanted characters from a string.
 */
using DraraLix.DataLayer.DataClasses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DraraLix.DataLayer.Helpers
{
    public static class ExtensionMethods
    {
        public static bool IsNumeric(this object expression)
        {
            // The value is turned into text and parsed with invariant culture and
            // NumberStyles.Any, so "1,234.5" counts as numeric on any machine.
            double retNum;
            if (expression == null)
                return false;
            else
                return double.TryParse(Convert.ToString(expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
        }

        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> e, Func<T, IEnumerable<T>> f)
        {
            // Only this level is listed eagerly; children are walked lazily. For A with child B
            // the result is B then A, so descendants come before their ancestors, and a cycle
            // through f recurses without end.
            IList<T> c = e as IList<T> ?? e.ToList();
            return c.SelectMany(x => f(x).Flatten(f)).Concat(c);
        }
        public static string GetOnlyAlphaNumericCharacters(this string input)
        {
            Regex regex = new Regex("[^A-Za-z0-9]");
            return regex.Replace(input, "");
        }

        public static string GetOnlyNumericCharacters(this string input)
        {
            Regex regex = new Regex("[^0-9.-]");
            return regex.Replace(input, "");
        }
    }
}
