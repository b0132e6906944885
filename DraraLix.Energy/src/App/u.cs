namespace App
{
    /// <summary>
    /// Reads the assembly's hidden strings. They lived in an encrypted resource that is not part of the
    /// source, so every string reads as empty.
    /// </summary>
    internal static class u
    {
        internal static string xg(int id)
        {
            return string.Empty;
        }
    }
}
