using System;
using System.Diagnostics;

namespace DraraLix.Common.Log
{
    /// <summary>
    /// Writes the client's errors to the trace, with the object they happened in.
    /// </summary>
    public static class Logger
    {
        public static void LogError(Exception exception, object source)
        {
            Trace.TraceError("{0}: {1}", source == null ? "null" : source.GetType().FullName, exception);
        }
    }
}
