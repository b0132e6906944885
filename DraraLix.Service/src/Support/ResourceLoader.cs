using System.Reflection;

namespace Support
{
    /// <summary>
    /// Reads the assembly's hidden strings. Their encrypted resource is not part of the source, so
    /// every string reads as empty.
    /// </summary>
    internal static class ResourceLoader
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }
    }

    internal static class EntryAssembly
    {
        internal static Assembly GetCurrent()
        {
            return Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
        }
    }
}
