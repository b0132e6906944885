namespace DraraLix.Shell
{
    /// <summary>
    /// The debug switch: a debug build shows exceptions with their stack traces.
    /// </summary>
    internal static class Core
    {
        internal static bool DebugMode()
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
