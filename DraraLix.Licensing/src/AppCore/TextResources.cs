/*
 * Holds fourteen static strings, each fetched once from StringLookup.ic by a fixed numeric key.
 * The static initializers run in declaration order on first use of the class, before any field is
 * read. So an exception from ic surfaces as a TypeInitializationException on the first access to
 * any of them.
 */
namespace AppCore
{
    internal sealed class TextResources
    {
        internal static string ResourceText01 = StringLookup.ic(0x2024);
        internal static string ResourceText02 = StringLookup.ic(0x20a8);
        internal static string ResourceText03 = StringLookup.ic(0x20ed);
        internal static string ResourceText04 = StringLookup.ic(0x2207);
        internal static string ResourceText05 = StringLookup.ic(0x2226);
        internal static string ResourceText06 = StringLookup.ic(0x2261);
        internal static string ResourceText07 = StringLookup.ic(0x22a8);
        internal static string ResourceText08 = StringLookup.ic(0x12bf);
        internal static string ResourceText09 = StringLookup.ic(0x22b5);
        internal static string ResourceText10 = StringLookup.ic(0x22c0);
        internal static string ResourceText11 = StringLookup.ic(0x22ff);
        internal static string ResourceText12 = StringLookup.ic(0x2348);
        internal static string ResourceText13 = StringLookup.ic(0x2351);
        internal static string ResourceText14 = StringLookup.ic(0x238e);
    }
}
