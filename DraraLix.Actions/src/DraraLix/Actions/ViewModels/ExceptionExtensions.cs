using System;
using System.Diagnostics;
using System.Linq;

namespace DraraLix.Common.Extensions
{
    /// <summary>
    /// The exception hook of the view models' catch blocks: writes the exception and the values of
    /// the failing call to the trace and returns; the caller rethrows.
    /// </summary>
    internal static class ExceptionExtensions
    {
        internal static void ShowException(this Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }
    }
}
