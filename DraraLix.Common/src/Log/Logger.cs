using System;
using System.Linq;

namespace DraraLix.Common.Log
{
    /// <summary>
    /// The exception hook that names the object the error happened in; it hands on to the client's
    /// exception hook (<see cref="Logging.Logger"/>) and returns.
    /// </summary>
    public static class Logger
    {
        public static void LogError(Exception exception, object source, params object[] values)
        {
            Logging.Logger.LogException(exception, new[] { source }.Concat(values ?? new object[0]).ToArray());
        }
    }
}
