using System;
using System.Diagnostics;
using System.Linq;

namespace App.Markers
{
    /// <summary>
    /// The exception hooks the obfuscator put into the catch blocks: they write the exception and
    /// the values of the failing call to the trace and return; the caller rethrows.
    /// </summary>
    internal static class ExceptionLogger
    {
        internal static void Log(Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }

        internal static void Error(Exception exception, params object[] values)
        {
            Log(exception, values);
        }

        internal static void ReportException(Exception exception, params object[] values)
        {
            Log(exception, values);
        }
    }

    /// <summary>
    /// Reads the assembly's hidden strings. They lived in an encrypted resource that is not part
    /// of the source, so every string reads as empty.
    /// </summary>
    internal static class MessageCatalog
    {
        internal static string GetMessage(int id)
        {
            return string.Empty;
        }
    }
}
