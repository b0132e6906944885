#pragma warning disable 1591

namespace Support
{
    internal sealed class ResourceStrings
    {
        /// <summary>
        /// Static initializers run in the order written, the first time the type is used; the
        /// fields are not readonly, so any code in the assembly can reassign them later.
        /// </summary>
        internal static string EncodedValue01 = ResourceStrings2.Get(33207);
        internal static string EncodedValue02 = ResourceStrings2.Get(33339);
        internal static string EncodedValue03 = ResourceStrings2.Get(33408);
        internal static string EncodedValue04 = ResourceStrings2.Get(33690);
        internal static string EncodedValue05 = ResourceStrings2.Get(33721);
        internal static string EncodedValue06 = ResourceStrings2.Get(33780);
        internal static string EncodedValue07 = ResourceStrings2.Get(33851);
        internal static string EncodedValue08 = ResourceStrings2.Get(32472);
        internal static string EncodedValue09 = ResourceStrings2.Get(33864);
        internal static string EncodedValue10 = ResourceStrings2.Get(33875);
        internal static string EncodedValue11 = ResourceStrings2.Get(33938);
        internal static string EncodedValue12 = ResourceStrings2.Get(34011);
        internal static string EncodedValue13 = ResourceStrings2.Get(34020);
        internal static string EncodedValue14 = ResourceStrings2.Get(34081);
    }
}
