namespace Singletons
{
    /// <summary>
    /// The obfuscator's string table. The encrypted resource it read is not part of the source, so
    /// every string reads as empty.
    /// </summary>
    internal static class EmbeddedResourceCache
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }
    }
}
