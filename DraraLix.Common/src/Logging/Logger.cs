using System;
using System.Diagnostics;
using System.Linq;

namespace DraraLix.Common.Logging
{
    /// <summary>
    /// The exception hook of the client's catch blocks: writes the exception and the values of the failing
    /// call to the trace and returns; the caller rethrows.
    /// </summary>
    public static class Logger
    {
        public static void LogException(Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", (values ?? new object[0]).Select(value => value == null ? "null" : value.ToString())));
        }
    }
}
