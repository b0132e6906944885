using System;

namespace Core
{
    /// <summary>
    /// Exception-capture hooks: each takes the exception and the caller's state, logs the exception and
    /// returns, and the caller rethrows.
    /// </summary>
    internal static class ExceptionLogger
    {
        internal static void kb(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void kd(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void ki(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }

        internal static void kj(Exception e, params object[] state)
        {
            Log.WriteLine(ExceptionDetails.GetMessage(e));
        }
    }
}
