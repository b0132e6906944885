using System;
using System.Diagnostics;
using System.Linq;

namespace DraraLix.Common.Log
{
    /// <summary>
    /// Writes the client's errors to the trace, with the object they happened in.
    /// </summary>
    public static class Logger
    {
        public static void LogError(Exception exception, object source, params object[] values)
        {
            Trace.TraceError("{0}: {1}{2}{3}", source == null ? "null" : source.GetType().FullName, exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }
    }
}
