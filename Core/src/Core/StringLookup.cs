namespace Core
{
    /// <summary>
    /// Looks up the assembly's hidden strings (the jobs' SQL, parameter names, log texts and the Labels).
    /// They lived in an encrypted string resource that is not part of the source, so every index gives an
    /// empty string.
    /// </summary>
    internal static class StringLookup
    {
        internal static string iv(int index)
        {
            return string.Empty;
        }
    }
}
