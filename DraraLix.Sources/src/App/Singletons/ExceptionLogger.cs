using System;

namespace App.Singletons
{
    /// <summary>Exception-capture hook: logs the exception with the values in play and returns (the caller goes on).</summary>
    internal static class ExceptionLogger
    {
        internal static void GenericCatchHandler(Exception ex, object source, params object[] values)
        {
            DraraLix.Logging.Log.Error(source, ex, values);
        }
    }
}
