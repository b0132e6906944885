using System;
using System.Diagnostics;
using System.Linq;

namespace App
{
    /// <summary>
    /// The exception hooks the obfuscator put into the catch blocks: they write the exception and the
    /// values of the failing call to the trace and return; the caller rethrows.
    /// </summary>
    internal static class r
    {
        internal static void abc(Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }

        internal static void aav(Exception exception, params object[] values)
        {
            abc(exception, values);
        }

        internal static void abd(Exception exception, params object[] values)
        {
            abc(exception, values);
        }
    }
}
