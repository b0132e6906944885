using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Proxies;

namespace DraraLix.Service
{
    internal sealed partial class Controller
    {
        /// <summary>Restarts of a silent writer before it is deactivated for 60 seconds.</summary>
        private const int MAXRETRYCOUNT = 3;

        /// <summary>The writers' states on the trace listeners.</summary>
        private static void UpdateStatus()
        {
            if (_writers == null || !_traceEnabled)
                return;
            foreach (WriterProxy writer in _writers.Values)
                Debug.WriteLine(writer.Description + ": " + writer.State);
        }

        /// <summary>The controller could not start collecting: noted in the log.</summary>
        private static void LogError()
        {
            Logging.Log("Service.Controller", LogLevel.FatalError, LogCategory.System, "Monitor", "The controller could not start collecting; see the log entries before this one.");
        }

        /// <summary>
        /// Hands the pending recoveries to the auto recovery; further requests wait (RecoveryAccessor.Paused)
        /// until its worker has finished them.
        /// </summary>
        private static void ProcessAndRemovePendingRequests(List<Recovery> pendingRequests)
        {
            AutoRecovery.License = _license;
            AutoRecovery.Recoveries = pendingRequests;
            AutoRecovery.IsRecovering = true;
            AutoRecovery.StartRecoverSamples(_writers);
        }

        /// <summary>After recovery the writers read again from now on.</summary>
        private static void ClearMessageQueues(Dictionary<int, WriterProxy> writers)
        {
            DateTime now = Config.UseUniversalTime ? DateTime.UtcNow : DateTime.Now;
            foreach (WriterProxy writer in writers.Values)
                writer.LastRecordingTime = now;
        }

        /// <summary>Keeps an eye on a worker thread; a service has no UI thread, so nothing is hooked.</summary>
        private static class ApplicationHandlers
        {
            internal static void UIThreadCrashWatcher(Thread thread)
            {
            }
        }

        /// <summary>The client's activity colour; a service shows none.</summary>
        private static class PickResource
        {
            internal static class ColorResource
            {
                internal static void ResetActivityColor()
                {
                }
            }
        }

        /// <summary>The device protocols are the mediators the writers pick by source type; nothing to register.</summary>
        private static class Device
        {
            internal static void InitializeProtocols()
            {
            }
        }

        private static class Factory
        {
            internal static class DataStore
            {
                /// <summary>The writers log through LogProxy; there are no hardware loggers to register.</summary>
                internal static class Logger
                {
                    internal static void RegisterLoggers()
                    {
                    }
                }
            }
        }
    }
}
