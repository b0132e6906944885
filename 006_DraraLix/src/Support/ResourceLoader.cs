using System;
using System.IO;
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

    // Names the obfuscator gave to framework calls.
    internal static class Holder012
    {
        internal static string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }

    internal static class Sentinel384
    {
        internal static string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }
    }

    internal static class Holder396
    {
        internal static Assembly GetCurrent()
        {
            return Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
        }
    }

    internal static class Sentinel160
    {
        internal static AssemblyName GetValue(Assembly assembly)
        {
            return assembly.GetName();
        }
    }

    internal static class Holder191
    {
        internal static string GetName(AssemblyName name)
        {
            return name.Name;
        }
    }

    internal static class Holder268
    {
        internal static bool Matches(string a, string b)
        {
            return string.Equals(a, b);
        }
    }
}
