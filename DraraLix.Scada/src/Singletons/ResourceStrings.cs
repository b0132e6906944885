/*
 * Holds static strings, each looked up once from EmbeddedResourceCache by its own numeric index
 * when the class is first initialized.
 */
namespace Singletons
{
    internal sealed class ResourceStrings
    {
        public ResourceStrings()
        {
        }

        /// <summary>
        /// Static initializers run in textual order during type initialization. If any lookup
        /// throws, the type fails to initialize and every later access to these fields throws
        /// TypeInitializationException.
        /// </summary>
        internal static string Text01 = EmbeddedResourceCache.GetString(24925);
        internal static string Text02 = EmbeddedResourceCache.GetString(25057);
        internal static string Text03 = EmbeddedResourceCache.GetString(25126);
        internal static string Text04 = EmbeddedResourceCache.GetString(25408);
        internal static string Text05 = EmbeddedResourceCache.GetString(25439);
        internal static string Text06 = EmbeddedResourceCache.GetString(25498);
        internal static string Text07 = EmbeddedResourceCache.GetString(25569);
        internal static string Text08 = EmbeddedResourceCache.GetString(24190);
        internal static string Text09 = EmbeddedResourceCache.GetString(25582);
        internal static string Text10 = EmbeddedResourceCache.GetString(25593);
        internal static string Text11 = EmbeddedResourceCache.GetString(25656);
        internal static string Text12 = EmbeddedResourceCache.GetString(25729);
        internal static string Text13 = EmbeddedResourceCache.GetString(25738);
        internal static string Text14 = EmbeddedResourceCache.GetString(25799);
    }
}
