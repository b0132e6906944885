using System;
using System.Diagnostics;

namespace EmbeddedResources
{
    /// <summary>
    /// The exception hooks the obfuscator put into the catch blocks: they write the exception and the
    /// value in play to the trace and return; the caller rethrows.
    /// </summary>
    internal static class ExceptionReporter
    {
        internal static void OnException(Exception exception)
        {
            Trace.TraceError("{0}", exception);
        }

        internal static void OnUnhandledException(Exception exception, object value)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine, value == null ? "null" : value.ToString());
        }
    }
}
