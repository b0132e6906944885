namespace AppCore
{
    /// <summary>
    /// Looks up the assembly's hidden strings. They lived in an encrypted string resource that is not part
    /// of the source, so every index gives an empty string.
    /// </summary>
    internal static class StringLookup
    {
        internal static string ic(int index)
        {
            return string.Empty;
        }
    }
}
