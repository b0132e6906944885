using System;
using System.Diagnostics;
using System.Linq;

namespace Support
{
    /// <summary>
    /// The exception hooks the obfuscator put into the catch blocks: they write the exception and
    /// the values of the failing call to the trace and return; the caller rethrows.
    /// </summary>
    internal static class ExceptionLogger
    {
        internal static void Log(Exception exception, params object[] values)
        {
            // The values are passed as format arguments, so braces inside them are printed, not
            // parsed. With no values the entry ends right after the newline. A null element prints
            // as "null", but a null array makes Select throw.
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }

        internal static void WriteException(Exception exception, params object[] values)
        {
            Log(exception, values);
        }

        internal static void LogException(Exception exception, params object[] values)
        {
            Log(exception, values);
        }

        internal static void Error(Exception exception, params object[] values)
        {
            Log(exception, values);
        }
    }

    /// <summary>
    /// Reads the assembly's hidden strings. They lived in an encrypted resource that is not part
    /// of the source, so every string reads as empty.
    /// </summary>
    internal static class ManifestResourceLoader
    {
        internal static string GetString2(int id)
        {
            return string.Empty;
        }
    }
}

namespace Support.ModelHelpers
{
    internal static class ExceptionLogger
    {
        internal static void LogException(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.Log(exception, values);
        }
    }
}

namespace DraraLix.ErrorLog
{
    internal sealed class ErrorLog
    {
        internal static readonly ErrorLog Instance = new ErrorLog();

        internal void LogException(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.Log(exception, values);
        }
    }
}

namespace DraraLixCore
{
    internal static class ExceptionHandler
    {
        internal static void LogException(Exception exception)
        {
            Support.ExceptionLogger.Log(exception);
        }
    }
}

namespace DraraLix.DataLayer
{
    internal static class Logger
    {
        internal static void Log(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.Log(exception, values);
        }

        internal static void SwallowException(Exception exception)
        {
            Support.ExceptionLogger.Log(exception);
        }

        /// <returns>The message of the exception.</returns>
        internal static string LogException(Exception exception)
        {
            Support.ExceptionLogger.Log(exception);
            // Logs before returning the message, so a caller that shows only the text still leaves
            // the full exception, stack trace included, in the trace.
            return exception.Message;
        }
    }

    internal static class DataError
    {
        internal static void Log(Exception errorEx, object obj, object data = null)
        {
            // data defaults to null, so a two-argument call still logs two values, the second
            // printed as "null".
            Support.ExceptionLogger.Log(errorEx, obj, data);
        }
    }

    internal static class LogEvent
    {
        internal static void LogException(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.Log(exception, values);
        }
    }

    internal static class LogHelper
    {
        internal static void AddError(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.Log(exception, values);
        }

        internal static void WriteEventLog(string message, string details, EventLogEntryType type, int eventId)
        {
            // The event id goes in parentheses after the message. Only Error and Warning get their
            // own trace level; every other entry type is written as information, and nothing goes
            // to the Windows event log.
            string text = string.Format("{0} ({1}) {2} {3}", message, eventId, details, Environment.NewLine);
            if (type == EventLogEntryType.Error)
                Trace.TraceError(text);
            else if (type == EventLogEntryType.Warning)
                Trace.TraceWarning(text);
            else
                Trace.TraceInformation(text);
        }
    }
}
