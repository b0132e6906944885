/*
 * Holds fourteen static strings, each fetched from EmbeddedResourceLoader.GetString with an
 * integer argument when the type is initialized. The empty public constructor adds nothing, and
 * callers read the static fields directly.
 */
namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Lookup Key(s)
    /// </summary>
    internal sealed class LookupKeys
    { // Class  ---------------

        /// <summary>
        /// Constructor
        /// </summary>		
        public LookupKeys()
        { // Constructor -------
        } // -----------------

        /// <summary>
        /// Static initializers run in textual order. If any GetString call throws, the type
        /// initializer fails, and every later access to LookupKeys raises
        /// TypeInitializationException.
        /// </summary>
        internal static string LookupKeyOne = EmbeddedResourceLoader.GetString(4441);
        internal static string LookupKeyTwo = EmbeddedResourceLoader.GetString(4573);
        internal static string LookupKeyThree = EmbeddedResourceLoader.GetString(4642);
        internal static string LookupKeyFour = EmbeddedResourceLoader.GetString(4924);
        internal static string LookupKeyFive = EmbeddedResourceLoader.GetString(4955);
        internal static string LookupKeySix = EmbeddedResourceLoader.GetString(5014);
        internal static string LookupKeySeven = EmbeddedResourceLoader.GetString(5085);
        internal static string LookupKeyEight = EmbeddedResourceLoader.GetString(3706);
        internal static string LookupKeyNine = EmbeddedResourceLoader.GetString(5098);
        internal static string LookupKeyTen = EmbeddedResourceLoader.GetString(5109);
        internal static string LookupKeyEleven = EmbeddedResourceLoader.GetString(5172);
        internal static string LookupKeyTwelve = EmbeddedResourceLoader.GetString(5245);
        internal static string LookupKeyThirteen = EmbeddedResourceLoader.GetString(5254);
        internal static string LookupKeyFourteen = EmbeddedResourceLoader.GetString(5315);
    }// -------------------End Class

} // --------------End Namespace
