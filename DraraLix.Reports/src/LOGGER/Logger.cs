using System;
using System.Diagnostics;
using System.Linq;

namespace LOGGER
{
    /// <summary>
    /// The reports module's error log: writes the exception and the values in play to the trace. The caller
    /// rethrows.
    /// </summary>
    public static class Logger
    {
        public static void LOG_ERROR(object sender, Exception exception, params object[] values)
        {
            Trace.TraceError("{0}: {1}{2}{3}", sender, exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }
    }
}
