/*
 * Holds fourteen static strings, each fetched once through EmbeddedResourceLoader.GetString by a
 * numeric index when the class is first used.
 */
namespace App
{
    internal sealed class StringKeys
    {
        /// <summary>
        /// Static field initializers run in textual order during type initialization, so an
        /// exception from any GetString call surfaces as a TypeInitializationException on the first
        /// access to any member of StringKeys.
        /// </summary>
        internal static string StringKey01 = EmbeddedResourceLoader.GetString(13896);
        internal static string StringKey02 = EmbeddedResourceLoader.GetString(14028);
        internal static string StringKey03 = EmbeddedResourceLoader.GetString(14097);
        internal static string StringKey04 = EmbeddedResourceLoader.GetString(14379);
        internal static string StringKey05 = EmbeddedResourceLoader.GetString(14410);
        internal static string StringKey06 = EmbeddedResourceLoader.GetString(14469);
        internal static string StringKey07 = EmbeddedResourceLoader.GetString(5378);
        internal static string StringKey08 = EmbeddedResourceLoader.GetString(13161);
        internal static string StringKey09 = EmbeddedResourceLoader.GetString(14540);
        internal static string StringKey10 = EmbeddedResourceLoader.GetString(14551);
        internal static string StringKey11 = EmbeddedResourceLoader.GetString(14614);
        internal static string StringKey12 = EmbeddedResourceLoader.GetString(14687);
        internal static string StringKey13 = EmbeddedResourceLoader.GetString(14696);
        internal static string StringKey14 = EmbeddedResourceLoader.GetString(14757);
    }
}
