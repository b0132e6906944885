/*
 * Thin one-call wrappers around console, trace, debug, configuration and OleDb connection calls,
 * each passing its arguments straight through. Log writes to the console only while
 * StatusEventArgs.LogToConsoleEnabled is on, but ProgressReporter always writes. ConnectionFactory
 * builds a connection from the "Core" connection string, ConnectionPrep opens it,
 * ConnectionInspector reads its state and ConnectionCloser closes it. The wrappers hold no state,
 * so callers must keep that order themselves.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Threading;

namespace Core
{
    /// <summary>
    /// Writes a log line to the console while StatusEventArgs.LogToConsole is on.
    /// </summary>
    internal static class Log
    {
        internal static void WriteLine(string text)
        {
            // The flag is read on every call, and text written while it is off is dropped, not
            // kept for later.
            if (StatusEventArgs.LogToConsoleEnabled)
            {
                Console.WriteLine(text);
            }
        }
    }

    internal static class MessageFormatter
    {
        internal static string Concat(string prefix, string text, string suffix)
        {
            return string.Concat(prefix, text, suffix);
        }
    }

    internal static class ExceptionDetails
    {
        internal static string GetMessage(Exception e)
        {
            return e.Message;
        }
    }

    /// <summary>
    /// The jobs' database connection. Its connection string is the one named "Core" in Core.exe.config.
    /// </summary>
    internal static class ConnectionFactory
    {
        internal static OleDbConnection Create()
        {
            // The connection comes back unopened and belongs to the caller. If no connection
            // string is named "Core", the indexer gives null and reading ConnectionString throws.
            return new OleDbConnection(ConfigurationManager.ConnectionStrings["Core"].ConnectionString);
        }
    }

    internal static class ConnectionPrep
    {
        internal static void Open(OleDbConnection connection)
        {
            connection.Open();
        }
    }

    internal static class ConnectionInspector
    {
        internal static ConnectionState GetState(OleDbConnection connection)
        {
            return connection.State;
        }
    }

    internal static class ConnectionCloser
    {
        internal static void Close(OleDbConnection connection)
        {
            connection.Close();
        }
    }

    internal static class TraceWriter
    {
        internal static void WriteLine(string format, int count)
        {
            // The count fills {0} in the format, so "Rows: {0}" with 12 writes "Rows: 12".
            Trace.WriteLine(string.Format(format, count));
        }
    }

    internal static class DebugTracer
    {
        internal static void WriteLine(string format, object first, object second)
        {
            // The first value fills {0} and the second fills {1}.
            Debug.WriteLine(string.Format(format, first, second));
        }
    }

    internal static class ProgressReporter
    {
        internal static void WriteLine(string text)
        {
            Console.WriteLine(text);
        }
    }

    /// <summary>
    /// The pause after each channel while the counter is shown: stops in the debugger when one is attached.
    /// </summary>
    internal static class DebugPauser
    {
        internal static void Pause()
        {
            if (Debugger.IsAttached)
            {
                // Without an attached debugger this returns at once, so it only pauses under a
                // debugger.
                Debugger.Break();
            }
        }
    }

    internal static class ProgressDelay
    {
        internal static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }

    internal static class CounterFormatter
    {
        /// <summary>
        /// The counter is passed by ref but only read, so it stays unchanged.
        /// </summary>
        internal static string Format(ref int counter)
        {
            return counter.ToString();
        }
    }

    /// <summary>
    /// Puts the day count into a SQL text.
    /// </summary>
    internal static class DayCountFormatter
    {
        internal static string Format(string format, int days)
        {
            // The day count fills {0}, so "Age > {0}" with 30 gives "Age > 30".
            return string.Format(format, days);
        }
    }
}
