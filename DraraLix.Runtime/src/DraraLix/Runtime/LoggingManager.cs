using System;
using DraraLix.Common.Logging;

namespace DraraLix.Runtime
{
    /// <summary>
    /// The exception hook of the runtime's catch blocks: logs the exception with the values of the
    /// failing call and returns; the caller rethrows.
    /// </summary>
    internal static class LoggingManager
    {
        public static void LogException(Exception exception, params object[] values)
        {
            Logger.LogException(exception, values);
        }
    }
}
