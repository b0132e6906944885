using System;
using System.Diagnostics;
using System.Linq;

namespace DraraLix.Logging
{
    /// <summary>
    /// The client's error log: an error, the object it happened in and the values in play go to the
    /// trace listeners (the client keeps no log file of its own).
    /// </summary>
    public static class Log
    {
        public static void Error(object source, Exception ex, params object[] values)
        {
            Trace.TraceError("{0}: {1}{2}", source == null ? "" : source.GetType().FullName, ex,
                values == null || values.Length == 0 ? "" : " [" + string.Join(", ", values.Select(v => Convert.ToString(v))) + "]");
        }
    }
}
