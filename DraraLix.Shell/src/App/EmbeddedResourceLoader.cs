namespace App
{
    /// <summary>
    /// Reader of the assembly's encrypted string table, which is not part of the source: every string
    /// reads as empty.
    /// </summary>
    internal static class EmbeddedResourceLoader
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }

        internal static string zl(int id)
        {
            return string.Empty;
        }
    }
}
