using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Proxies;
using SystemSettings = DraraLix.Service.Helpers.SystemSettings;

namespace DraraLix.Service
{
    // The service's files log under several names; each of them hands the entry on to LogProxy,
    // which writes it to the database log and, at its level, to the log file.

    internal static class Logging
    {
        /// <summary>The system settings (log levels among them) come from the database's Parameters first.</summary>
        internal static void Initialize()
        {
            DbProxy.ReadSystemSettings();
            // Uses the settings read just before, so swapping the two calls would start logging
            // before its levels are known.
            LogProxy.Initialise();
        }

        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            // Convert.ToString gives an empty string for a null source. Invariant culture keeps
            // numeric source ids written the same under any locale.
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    /// <summary>
    /// Same entry as Logging.Log. LogTrace goes to the trace listeners only.
    /// </summary>
    internal static class Logger
    {
        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }

        internal static void LogTrace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal static class LogBase
    {
        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }

        internal static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal static class LogClient
    {
        internal static void LogError(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    internal static class LogDc
    {
        internal static void AddLog(int sourceId, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(sourceId.ToString(CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    internal sealed class Repository
    {
        internal void AddLog(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    internal static class DraraLixLogger
    {
        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }

        internal static void Log(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal static class EventLogger
    {
        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }

        /// <summary>Writes to the service's event log, or to the trace listeners where there is none.</summary>
        internal static void LogEvent(string source, string message, EventLogEntryType type, int eventId, short category)
        {
            try
            {
                // WriteEntry throws when the source cannot be registered or there is no event log.
                // The catch keeps a logging failure from ending the caller.
                EventLog.WriteEntry(source, message, type, eventId, category);
            }
            catch (Exception e)
            {
                // The exception's message is added, so the reason the event log failed is kept
                // with the text.
                System.Diagnostics.Trace.WriteLine(source + ": " + message + " (" + e.Message + ")");
            }
        }
    }

    internal static class AppTrace
    {
        internal static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal sealed class CollectException : Exception
    {
        internal CollectException(string message) : base(message)
        {
        }
    }

    /// <summary>The collection engine's settings and its database buffer (DbProxy).</summary>
    internal static class CollectEngine
    {
        /// <summary>Gap threshold factor: 1 means one recording interval plus 10 seconds.</summary>
        internal const int CollectCycle = 1;

        internal static int MaxValuesToFlush
        {
            // Taken from the MaxPending system setting on each read.
            get { return SystemSettings.MaxPending; }
        }

        internal static bool CheckIfOverflowingIsEnabled()
        {
            return SystemSettings.DoAutoRecovery;
        }

        /// <summary>The buffered values are written by DbProxy.Flush on a pool thread.</summary>
        internal static void RequestFlush()
        {
            // The caller does not wait. Two requests in quick succession can run on two pool
            // threads at once.
            System.Threading.ThreadPool.QueueUserWorkItem(state => DbProxy.Flush());
        }

        internal static void AddRecovery(Channel channel, DateTime start, double milliseconds)
        {
            DbProxy.AddRecovery(channel, start, milliseconds);
        }

        /// <summary>The engine stops collecting: its stop row goes to ServerState.</summary>
        internal static void ShutDown(int exitCode)
        {
            DbProxy.ShutDown();
        }

        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }
    }

    /// <summary>Where LogProxy writes: the database log through DbProxy, the file beside the program.</summary>
    internal static class LogBroker
    {
        internal static LogLevel LogPriority
        {
            get { return SystemSettings.LogLevel; }
        }

        /// <summary>
        /// The file and the database log filter by the same LogLevel setting.
        /// </summary>
        internal static LogLevel FileLogPriority
        {
            get { return SystemSettings.LogLevel; }
        }

        internal static string LogFileName
        {
            get { return Support.ExceptionLogger.LogFileName; }
        }

        internal static bool AddLogging(LogItem logItem, out string error)
        {
            return DbProxy.AddLogging(logItem, out error);
        }

        internal static bool WriteLogFile(string timestamp, string source, string function, string message, out string error)
        {
            try
            {
                // Opens, appends and closes the file for each entry, creating it if missing. A
                // line reads: timestamp [source][function] message.
                File.AppendAllText(LogFileName, timestamp + " [" + source + "][" + function + "] " + message + Environment.NewLine);
                error = "";
                return true;
            }
            catch (Exception e)
            {
                // A failure comes back through error and false instead of an exception, so the
                // caller can fall back.
                error = e.Message;
                return false;
            }
        }
    }
}

namespace DraraLix.Service.Helpers.Logger
{
    internal static class Logger
    {
        internal static void Error(Exception exception, params object[] values)
        {
            Support.ExceptionLogger.DebugErrorStringToFile(exception, values);
        }
    }
}

namespace DraraLix.Service.AppLogger
{
    internal static class AppLogger
    {
        internal static void Log(string source, string message, EventLogEntryType type = EventLogEntryType.Information, int eventId = 0)
        {
            // Category 0 for every entry written this way.
            EventLogger.LogEvent(source, message, type, eventId, 0);
        }
    }
}

namespace DraraLix.Service.Data
{
    internal static class Data
    {
        internal static void Log(object source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(Convert.ToString(source, CultureInfo.InvariantCulture), level, category, function, message);
        }
    }
}

namespace DraraLix.Service.Helpers.Runtime
{
    internal static class AssemblyInfo
    {
        internal static string ProductVersion
        {
            get { return typeof(AssemblyInfo).Assembly.GetName().Version.ToString(); }
        }
    }
}

namespace DraraLix.Service.Proxies
{
    /// <summary>The device proxies' log: entries with a formatted function text, and trace notes.</summary>
    internal static class AppLogger
    {
        internal static void LogFormat(string source, LogLevel level, LogCategory category, string functionFormat, params object[] args)
        {
            // The message is the last argument only when there are two or more. With args ("COM1",
            // "timeout") it is "timeout", and with a single argument it is empty. string.Format
            // throws FormatException when functionFormat refers to more arguments than were given.
            LogProxy.AddLogging(source, level, category, string.Format(functionFormat, args), args.Length > 1 ? Convert.ToString(args[args.Length - 1]) : "");
        }

        internal static void DebugFormat(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args));
        }

        internal static void DebugExceptionFormat(Exception exception, params object[] values)
        {
            // The values are joined with spaces ahead of the exception's message, and the stack
            // trace is left out.
            System.Diagnostics.Trace.WriteLine(string.Join(" ", values) + ": " + exception.Message);
        }
    }
}
