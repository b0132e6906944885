namespace App.Singletons
{
    /// <summary>
    /// Hidden strings: they were read from an encrypted resource that is not part of the source, so
    /// every one reads as an empty string.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string bem(int index)
        {
            return string.Empty;
        }
    }
}
