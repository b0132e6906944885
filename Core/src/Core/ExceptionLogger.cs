using System;

namespace Core
{
    /// <summary>
    /// Exception-capture hooks: each takes the exception and the caller's state, logs the exception and
    /// returns, and the caller rethrows.
    /// </summary>
    internal static class ExceptionLogger
    {
        internal static void LogFailure(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void LogStartFailure(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void LogStepFailure(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void LogSetterFailure(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }
    }
}
