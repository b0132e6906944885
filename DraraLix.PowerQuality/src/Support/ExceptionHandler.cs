using System;
using System.Diagnostics;
using System.Linq;

namespace Support
{
    /// <summary>
    /// The exception hook the obfuscator put into the catch blocks: it writes the exception and the
    /// values of the failing call to the trace and returns; the caller rethrows.
    /// </summary>
    internal static class ExceptionHandler
    {
        internal static void Report(Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }
    }

    /// <summary>
    /// Reads the assembly's hidden strings. They lived in an encrypted resource that is not part of
    /// the source, so every string reads as empty.
    /// </summary>
    internal static class ResourceStrings2
    {
        internal static string Get(int id)
        {
            return string.Empty;
        }

        internal static string GetString(int id)
        {
            return string.Empty;
        }

        internal static string axo(int id)
        {
            return string.Empty;
        }
    }

    internal delegate void StateEventHandler(object sender, StatusEventArgs e);
}
