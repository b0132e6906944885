using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Licensing;
using DraraLix.Service.Proxies;
using DraraLix.Service.Resources;
using SystemSettings = DraraLix.Service.Helpers.SystemSettings;
using LogicNP.CryptoLicensing;
using Support;

namespace DraraLix.Service
{
    /// <summary>Process-wide helpers of the service.</summary>
    internal static class Functions
    {
        /// <summary>Stamps are taken in local time unless the UseUtcTime system setting is on.</summary>
        internal static bool UseLocalTime
        {
            // The inverse of UseUtcTime: true means stamps in local time.
            get { return !SystemSettings.UseUtcTime; }
        }

        /// <summary>Any exception no handler caught is written to the service's log file.</summary>
        internal static void UnhandledExceptionAttach()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                // ExceptionObject need not be an Exception. Other thrown objects are not logged.
                var exception = e.ExceptionObject as Exception;
                // The sender and whether the process is ending go to the file with the exception.
                if (exception != null)
                    ExceptionLogger.DebugErrorStringToFile(exception, new object[] { sender, e.IsTerminating });
            };
        }

        internal static bool IsStringEmptyOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }
    }

    /// <summary>The service's message texts and format strings.</summary>
    internal static class Strings
    {
        internal static string ServiceDescription { get { return ModuleStrings.messageServiceDescription; } }
        /// <summary>
        /// The trailing spaces let the source or channel name be appended directly: "Cannot connect
        /// to Modbus source " + name.
        /// </summary>
        internal static string ModbusCannotConnectToSource { get { return "Cannot connect to Modbus source "; } }
        internal static string ModbusCannotValidateSource { get { return "Cannot validate Modbus source "; } }
        internal static string ModbusCannotAddChannel { get { return "Cannot add channel "; } }
        internal static string ModbusCannotReadFromSource { get { return "Cannot read from Modbus source "; } }
        internal static string InputDataNotMatching { get { return "Input data does not match the channel"; } }
        internal static string SiemensCannotConnectToSource { get { return "Cannot connect to source "; } }
        internal static string DeviceSourceConnectionSuccessful { get { return "Connection to the source successful "; } }
        internal static string LogCannotWriteToDatabase { get { return "Cannot write the log entry to the database"; } }
        internal static string LogCannotWriteToFile { get { return "Cannot write the log entry to the file: "; } }
        internal static string LogWrittenToFile { get { return "Log entry written to file "; } }

        internal static string ProgramMainException(string innerMostMessage, string stackTrace)
        {
            // The innermost message first, then the stack trace on the next line.
            return "DraraLix.Service failed: " + innerMostMessage + Environment.NewLine + stackTrace;
        }

        internal static class Constants
        {
            internal const string comma = ",";
            internal const string dot = ".";
            internal const string minus = "-";
            internal const string zero = "0";
            internal const string yes = "1";
            internal const string errorValue = "ERROR";
            internal const string eNotation = "E";
            internal const string epoch1970 = "1970-01-01 00:00:00";
            internal const string dateTimePrefix = "20";
            internal const string format_02 = "00";
            internal const string format_03 = "yyyy-MM-dd HH:mm:ss";
            /// <summary>
            /// Four upper-case hex digits: 255 gives "00FF".
            /// </summary>
            internal const string format_04 = "X4";
            /// <summary>
            /// Up to six decimals, with trailing zeros dropped: 1.500000 gives "1.5" and 2.0 gives
            /// "2".
            /// </summary>
            internal const string format_06 = "0.######";
            internal const string traceString = "ValueHandler: unsupported data type on ";
            internal const string trace2String = "ValueHandler: conversion failed: ";
            internal const string trace3String = "ValueHandler: ";
            internal const string LineItf = "ValueHandler.ProcessValue";
            internal const string LineItfValue = "ValueHandler.ProcessValue(value)";
            /// <summary>
            /// The placeholders are filled in order: source, channel, data type.
            /// </summary>
            internal const string InvalidModbusMap = "Source '{0}', channel '{1}': data type {2} cannot be converted";
            internal const string invalidModbusMapWithoutEquipmentName = "Value '{0}' of source '{1}', channel '{2}': data type {3} cannot be converted";
        }
    }

    internal static class ServiceExtensions
    {
        internal static string GetInnerMostCritical(this Exception exception)
        {
            // Only the innermost message is returned. The outer ones are dropped.
            while (exception.InnerException != null)
                exception = exception.InnerException;
            return exception.Message;
        }

        internal static string GetMessageAndStackTrace(this Exception exception)
        {
            return exception.Message + Environment.NewLine + exception.StackTrace;
        }

        internal static string ToMessageAndCompleteStacktrace(this Exception exception)
        {
            var text = new StringBuilder();
            // Outermost first, with each message followed by its own stack trace.
            for (Exception e = exception; e != null; e = e.InnerException)
                text.AppendLine(e.Message).AppendLine(e.StackTrace);
            return text.ToString();
        }

        internal static string FlattenErrorMessages(this Exception exception)
        {
            var messages = new List<string>();
            for (Exception e = exception; e != null; e = e.InnerException)
                messages.Add(e.Message);
            // Joined with single spaces, outermost first: "A" wrapping "B" gives "A B".
            return string.Join(" ", messages);
        }

        internal static string ToDataString(this Exception exception)
        {
            return exception.ToString();
        }

        internal static string Format(this Exception exception)
        {
            // Only the outermost exception's type name is written.
            return exception.GetType().Name + ": " + exception.FlattenErrorMessages();
        }

        /// <summary>Writes the exception and the values in play to the service's log file.</summary>
        internal static void LogException(this Exception exception, params object[] values)
        {
            ExceptionLogger.DebugErrorStringToFile(exception, values);
        }

        internal static string FormatString(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        internal static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        internal static string GetValueOrDefault(this Dictionary<string, string> dictionary, string key)
        {
            string value;
            // A missing key gives null instead of throwing. A null key still throws
            // ArgumentNullException.
            return dictionary.TryGetValue(key, out value) ? value : null;
        }

        internal static void SetValue(this Dictionary<string, string> dictionary, string key, string value)
        {
            // Adds the key or overwrites its value.
            dictionary[key] = value;
        }
    }

    /// <summary>Writes trace notes of the service to the event log (the trace listeners under Mono).</summary>
    internal static class EventLogProxy
    {
        internal static void WriteToEventLog(string message)
        {
            Trace.WriteLine(message);
        }
    }

    /// <summary>Resolves the service's assemblies from its base directory and its bin folder.</summary>
    internal static class AssemblyResolveProxy
    {
        internal static void AddAssemblyResolveHandler(string baseDirectory)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // Only the simple name is used, so version and culture are ignored and any dll
                // with that name loads.
                string fileName = new AssemblyName(e.Name).Name + ".dll";
                // The base directory is searched before the bin folder.
                foreach (string directory in new[] { baseDirectory, Path.Combine(baseDirectory, "bin") })
                {
                    string path = Path.Combine(directory, fileName);
                    if (File.Exists(path))
                        return Assembly.LoadFrom(path);
                }
                // Null lets the runtime raise its usual load failure.
                return null;
            };
        }
    }

    /// <summary>Starts the controller thread for a validated licence.</summary>
    internal static class ControllerProxy
    {
        internal static Thread StartController(ProductLicense license)
        {
            // The thread is started before it is returned, so the caller can Join it at once.
            Thread thread = Controller.CreateThread(license);
            thread.Start();
            return thread;
        }
    }

    /// <summary>The controller's state and stop, as the service asks for them.</summary>
    internal static class DraraLixController
    {
        internal static bool Running
        {
            get { return Controller.IsRunning; }
        }

        internal static void Halt()
        {
            Controller.Stop();
        }
    }

    /// <summary>Final bookkeeping when the service stops: the engine's stop row in ServerState.</summary>
    internal static class ServiceProxy
    {
        internal static void StopService(ServiceBase service)
        {
            DbProxy.ShutDown();
        }

        internal static void ShutdownService(ServiceBase service)
        {
            DbProxy.ShutDown();
        }
    }

    /// <summary>The licence checks of the service, over the licence library.</summary>
    internal static class LicenseProxy
    {
        private static readonly Dictionary<CryptoLicense, string> Products = new Dictionary<CryptoLicense, string>();
        private static readonly Dictionary<CryptoLicense, string> ProductFeatures = new Dictionary<CryptoLicense, string>();

        internal static void AddLicenseProduct(CryptoLicense license, string product)
        {
            // One product per licence, and a later call replaces the earlier one.
            Products[license] = product;
        }

        internal static void AddLicenseProductFeature(CryptoLicense license, string feature)
        {
            ProductFeatures[license] = feature;
        }

        /// <summary>True when the licence carries the service feature (Features.ServiceLicense).</summary>
        internal static bool AddLicenseProductFeature(CryptoLicense license)
        {
            // Despite the name, this overload stores nothing and only tests the feature.
            return license.IsFeaturePresentEx((int)DraraLix.Common.Helpers.Features.ServiceLicense);
        }

        /// <summary>Drops the licence code, so the licence reads as not validated.</summary>
        internal static void InvalidateLicense(CryptoLicense license, string reason)
        {
            license.LicenseCode = null;
            Trace.WriteLine(reason);
        }

        internal static string GetStorageLocation(CryptoLicense license)
        {
            return license.FileStoragePath;
        }

        internal static string GetLicenseStatusName(ProductLicense license, LicenseStatus status)
        {
            return license.GetStatusDescription(status);
        }

        /// <summary>True when the licence carries the feature that sets the allowed point or source number.</summary>
        internal static bool GetAllowedPointOrSourceNumberDefinition(CryptoLicense license, int feature)
        {
            return license.IsFeaturePresentEx(feature);
        }
    }

    /// <summary>The licence as the controller asks for it.</summary>
    internal static class LicenseAccessor
    {
        private static ProductLicense _license;

        internal static void SetLicenseData(ProductLicense license)
        {
            _license = license;
        }

        internal static bool IsLicenseValid()
        {
            // False before SetLicenseData has run.
            return _license != null && _license.CryptoLicense.Status == LicenseStatus.Valid;
        }

        /// <summary>True when the licence with this key carries the feature.</summary>
        internal static bool IsKeyEnabled(string key, int feature, bool ignoreExpiry = true)
        {
            // The key comparison is ordinal and case-sensitive.
            return _license != null && _license.Key == key && _license.Allows(feature);
        }
    }

    internal static class ChannelAccessor
    {
        internal static Dictionary<int, WriterProxy> GetWriterConfigurations(ProductLicense license)
        {
            // Initialise runs before every configuration read.
            DbProxy.Initialise();
            return DbProxy.GetConfiguration(license);
        }
    }


    internal static class DataStore
    {
        internal static List<Recovery> GetPendingRequests()
        {
            return DbProxy.GetRecoveries();
        }

        internal static ProductInformation GetProductInformation()
        {
            return new ProductInformation();
        }
    }

    internal sealed class ProductInformation
    {
        internal string GetProductFormattedName()
        {
            return ModuleStrings.messageServiceDescription;
        }
    }

    internal static class PermissionAccessor
    {
        /// <summary>
        /// Readings are permitted until SetReadingsPermitted(false) is called.
        /// </summary>
        internal static bool ReadingsPermitted { get; private set; } = true;

        internal static void SetReadingsPermitted(bool permitted)
        {
            ReadingsPermitted = permitted;
        }
    }

    internal static class RecoveryAccessor
    {
        /// <summary>Pending recoveries wait while a recovery run is going.</summary>
        internal static bool Paused
        {
            get { return AutoRecovery.IsRecovering; }
        }
    }

    /// <summary>The controller's timing, from the system settings.</summary>
    internal static class Config
    {
        /// <summary>Milliseconds between two controller ticks.</summary>
        internal static int BaseInterval
        {
            get { return SystemSettings.ControllerInterval; }
        }

        /// <summary>Writer timeouts before a silent writer is restarted.</summary>
        internal static int Retry
        {
            // A fixed number, not taken from the settings.
            get { return 3; }
        }

        internal static bool UseUniversalTime
        {
            get { return SystemSettings.UseUtcTime; }
        }
    }

    internal enum ConfigurationItemKey
    {
        DatabaseConnectionString
    }

    /// <summary>The service's configuration: the program's app.config.</summary>
    internal static class ConfigurationManager
    {
        internal static NameValueCollection AppSettings
        {
            get { return System.Configuration.ConfigurationManager.AppSettings; }
        }

        internal static string GetConfigurationItem(ConfigurationItemKey key)
        {
            // The name must match a connectionStrings entry in app.config. Without one the result
            // is null.
            var setting = System.Configuration.ConfigurationManager.ConnectionStrings["DraraLixDbContext"];
            return setting == null ? null : setting.ConnectionString;
        }
    }

    /// <summary>The database the EF context opens, by the connection string named after it.</summary>
    internal static class Database
    {
        internal static bool TestConnection(string connectionString)
        {
            // A new context for each test, disposed straight after.
            using (var db = new DraraLix.DataLayer.EfClasses.DraraLixDbContext())
            {
                return db.Database.Exists();
            }
        }

        internal static void SetConnectionString(string connectionString)
        {
            // Process-wide. Applies to contexts created afterwards whose name has no connection
            // string in the config. SqlConnectionFactory then builds the connection from this base
            // string and uses the context's name as the database name.
            System.Data.Entity.Database.DefaultConnectionFactory = new System.Data.Entity.Infrastructure.SqlConnectionFactory(connectionString);
        }
    }
}
