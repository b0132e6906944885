/*
 * Runs the Windows service under the service control manager after hooking up unhandled-exception
 * handling and initialising logging. Any exception escaping ServiceBase.Run is written to the
 * Windows event log under its own source, which is created on first use.
 */
namespace DraraLix.Service
{
    using System;
    using System.Diagnostics;
    using System.ServiceProcess;
    
    using DraraLix.Licensing;
    using DraraLix.Service.Proxies;
    
    using DraraLix.DataLayer;
    using DraraLix.DataLayer.DataClasses;
    
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // Handlers are attached before anything else so failures in the logging setup are also
            // caught.
            Functions.UnhandledExceptionAttach();
            LogProxy.Initialise();
            try
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] { new DraraLixService() };
                ServiceBase.Run(ServicesToRun);
            }
            catch (Exception e)
            {
                const string eventSourceName = "DraraLixSource";
                // Creating an event source needs administrative rights, which the LocalSystem
                // service account normally has.
                if (!EventLog.SourceExists(eventSourceName)) {
                    EventLog.CreateEventSource(eventSourceName, "DraraLixs.Service");
                }

                EventLog eventLog = new EventLog();
                eventLog.Source = eventSourceName;
                // The message combines the innermost critical error with the stack trace.
                string message = Strings.ProgramMainException(e.GetInnerMostCritical(), e.StackTrace);
                eventLog.WriteEntry(message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
