using System;
using System.IO;
using System.Text;

namespace Support
{
    /// <summary>
    /// Writes an exception with the values in play when it was caught to the service's log file
    /// (DraraLix.Service.log beside the program); the caller rethrows.
    /// </summary>
    internal static class ExceptionLogger
    {
        private static readonly object FileLock = new object();

        internal static string LogFileName
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DraraLix.Service.log"); }
        }

        internal static void DebugErrorStringToFile(Exception exception, object[] values = null)
        {
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Append(" ").Append(exception.GetType().FullName)
                .Append(": ").AppendLine(exception.Message);
            if (values != null)
            {
                foreach (object value in values)
                {
                    text.Append("  value: ").AppendLine(value == null ? "null" : value.ToString());
                }
            }
            text.AppendLine(exception.StackTrace);
            try
            {
                lock (FileLock)
                {
                    File.AppendAllText(LogFileName, text.ToString());
                }
            }
            catch (IOException)
            {
                // The log cannot be written; the caller still rethrows the original exception.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        internal static void Log(Exception exception)
        {
            DebugErrorStringToFile(exception);
        }

        internal static void LogWithData(Exception exception, object data)
        {
            DebugErrorStringToFile(exception, new[] { data });
        }
    }
}
