using System.Configuration;
using System.ServiceProcess;

namespace DraraLix.Resources
{
    /// <summary>
    /// Names and texts of the services screen. The controller's endpoint addresses and the key that
    /// encrypts the service names are settings (appSettings of the program's config), read by the
    /// client and by the controller alike; the status texts are the service manager's status names.
    /// </summary>
    internal static class ResourceStrings
    {
        /// <summary>
        /// Null when the key is missing from appSettings; nothing here caches or checks the value.
        /// </summary>
        internal static string DatacollectionServiceEndPoint { get { return ConfigurationManager.AppSettings["DatacollectionServiceEndPoint"]; } }
        internal static string SchedulerServiceEndPoint { get { return ConfigurationManager.AppSettings["SchedulerServiceEndPoint"]; } }
        /// <summary>
        /// The key and salt must be the same on the client and the controller, or neither side can
        /// read the other's service names.
        /// </summary>
        internal static string HashString { get { return ConfigurationManager.AppSettings["HashString"]; } }
        internal static string HashSalt { get { return ConfigurationManager.AppSettings["HashSalt"]; } }

        /// <summary>
        /// Enum names, not translated texts, so they compare equal to a service controller status
        /// turned into a string.
        /// </summary>
        internal static readonly string StatusServiceRunning = ServiceControllerStatus.Running.ToString();
        internal static readonly string StatusServiceStopped = ServiceControllerStatus.Stopped.ToString();

        internal const string DataCollectionServiceName = "DraraLixService";
        internal const string TraceEnabled = "DraraLixTraceEnabled";
        /// <summary>
        /// Format string: {0} takes the service name between the quotes of the WMI object path.
        /// </summary>
        internal const string WmiPathService = "Win32_Service.Name='{0}'";
        /// <summary>
        /// Name of the Win32_Service method invoked on that path.
        /// </summary>
        internal const string WmiMethodChangeStartMode = "ChangeStartMode";

        internal const string ServiceTraceEnabled = "Service trace enabled.";
        internal const string CommandsInitialization = "Initializing the commands.";
        /// <summary>
        /// Texts with {0} need one format argument; the others are used as they are.
        /// </summary>
        internal const string CommandTraceErrorInitialization = "Error initializing the commands: {0}";
        internal const string CommandErrorInitialization = "Error initializing the commands";
        internal const string CommandError = "Command failed";
        internal const string GetStatusDataCollectionService = "Getting the status of the data collection service.";
        internal const string GetStatusSchedulerService = "Getting the status of the scheduler service.";
        internal const string StatusServicesErrorTrace = "Error getting the status of the services: {0}";
        internal const string StatusServicesInitializationError = "Error getting the status of the services";
        internal const string ServiceTimerInitialized = "Service status timer initialized.";
        internal const string TimerElapsedErrorTrace = "Error refreshing the service status: {0}";
        internal const string TimerElapsedError = "Error refreshing the service status";
        internal const string TimerElapsedErrorDetailed = "The service status could not be refreshed: {0}";
        internal const string ServiceCommandErrorStarting = "Error starting the service";
        internal const string ServiceCommandErrorStopping = "Error stopping the service";
        internal const string ServiceCommandErrorRestarting = "Error restarting the service";
    }
}
