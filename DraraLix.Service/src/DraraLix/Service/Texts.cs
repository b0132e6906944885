using System;
using DraraLix.DataLayer.DataClasses;
using SystemSettings = DraraLix.Service.Helpers.SystemSettings;

namespace DraraLix.Service
{
    // Message texts and fixed values the service's files name; their resource files are not part
    // of the source, so each holds the plainest text its name and use give.

    internal static class Constants
    {
        /// <summary>
        /// One second in milliseconds.
        /// </summary>
        internal const int ONE_SECOND = 1000;
        internal const string On = "on";
        internal const string ErrorLog = "DraraLix.Service";
        internal const string DraraLixTrace = "DraraLixTrace";
        internal const string EnvironmentVariableDraraLixService = "DRARALIX_SERVICE_DEBUG";
        internal const string OfflineLogEnabled = "OfflineLogEnabled";
        internal const string APP_TraceOpening = "Opening";
        /// <summary>
        /// A format string taking one argument, the source.
        /// </summary>
        internal const string RuntimeMediatorFailTrace = "Mediator for source '{0}' failed";
        internal const string NotAuthenticatedAppMessage = "The licence does not allow this device type.";
    }

    internal static class GlobalConstants
    {
        /// <summary>Registers in the largest value (64 bits) and bytes per register.</summary>
        internal const int ModbusRegistryRegisterLength = 4;
        /// <summary>
        /// The largest value is 4 registers × 2 bytes = 8 bytes, or 64 bits.
        /// </summary>
        internal const int ModbusRegistryByteLength = 2;
    }

    internal static class GlobalTexts
    {
        internal const string ModbusSerialProxyLogType = "ModbusRtuProxy";
        /// <summary>
        /// Begins with a comma and a space because it is appended after another text.
        /// </summary>
        internal const string ModbusSerialProxyModbusAddress = ", Modbus address ";
        /// <summary>
        /// Each of these texts ends in a space so the port or detail can follow directly, as in
        /// "ReadCoils " + port.
        /// </summary>
        internal const string ModbusSerialProxyMasterKeyNotFound = "No Modbus master for port ";
        internal const string ModbusSerialProxyMutexLockKeyNotFoundError = "No lock for port ";
        internal const string ModbusSerialProxyServiceAddSerialPortCaption = "AddSerialPort ";
        internal const string ModbusSerialProxyServiceCloseSerialPortCaption = "CloseSerialPort ";
        internal const string ModbusSerialProxyServiceReadCoilsCaption = "ReadCoils ";
        internal const string ModbusSerialProxyServiceReadHoldingRegisterBitCaption = "ReadHoldingRegisterBit ";
        internal const string ModbusSerialProxyServiceReadHoldingRegistersCaption = "ReadHoldingRegisters ";
        internal const string ModbusSerialProxyServiceReadInputRegistrersCaption = "ReadInputRegisters ";
        internal const string ModbusSerialProxyServiceWriteMultipleHoldingRegistersCaption = "WriteMultipleHoldingRegisters ";
        internal const string ModbusSerialProxyServiceWriteSingleCoilCaption = "WriteSingleCoil ";
        internal const string ModbusSerialProxyServiceWriteSingleHoldingRegisterBitCaption = "WriteSingleHoldingRegisterBit ";
        internal const string ModbusSerialProxyServiceWriteSingleHoldingRegisterCaption = "WriteSingleHoldingRegister ";
    }

    internal static class MessageProvider
    {
        /// <summary>
        /// The device comes before the message in the text, in the reverse of the parameter order.
        /// ("timeout", "port 2") gives "No Modbus master for port 2: timeout".
        /// </summary>
        internal static string MasterNotFound(string message, string device)
        {
            return "No Modbus master for " + device + ": " + message;
        }

        internal static string MasterNotCreated()
        {
            return "The Modbus master was not created";
        }
    }

    internal static class MediatorResources
    {
        /// <summary>
        /// Placeholders are filled in order: 005 takes the error; 019 takes the value, the channel
        /// and the reason.
        /// </summary>
        internal const string Receiver005 = "Reading the device failed: {0}";
        internal const string Receiver006 = "Receive";
        internal const string Receiver007 = "Disconnect";
        internal const string SmartDataErrorMessages019 = "Value '{0}' of channel {1} cannot be converted: {2}";
    }

    /// <summary>
    /// The ECL meters' request and reply markers. Their resource is not part of the source, so they
    /// are empty and the ECL protocol cannot be spoken here.
    /// </summary>
    internal static class ECLProxyResources
    {
        internal const string ECLProxyResources_001 = "";
        internal const string ECLProxyResources_002 = "";
        internal const string ECLProxyResources_003 = "";
        internal const string ECLProxyResources_004 = "";
        internal const string ECLProxyResources_005 = "";
        internal const string ECLProxyResources_006 = "";
        internal const string ECLProxyResources_008 = "";
        internal const string ECLProxyResources_009 = "";
        internal const string ECLProxyResources_015 = "";
        internal const string ECLProxyResources_016 = "";
    }

    internal static class SharedMediatorVariables
    {
        internal const string CannotContactStationText = "Cannot contact the station";
        /// <summary>
        /// Each of these format strings takes one argument.
        /// </summary>
        internal const string ErrorWhileRunningMediatorText = "Error while running the mediator: {0}";
        internal const string ErrorInStreamOpcDaText = "Error in the OPC DA stream";
        internal const string TestingConnectionText = "Testing the connection to {0}";

        /// <summary>
        /// Read from SystemSettings on every access, so a change to the setting shows up at once.
        /// </summary>
        internal static bool UseUtcTime
        {
            get { return SystemSettings.UseUtcTime; }
        }

        /// <summary>Where downloaded PQDIF files are kept before their import.</summary>
        internal static string PqdifDirectory
        {
            // Recomputed on every access under the user's temp path, for example
            // <temp>\DraraLix\Pqdif. The directory is not created here.
            get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "DraraLix", "Pqdif"); }
        }

        internal static string SourceText(Source source)
        {
            // A source with description "Boiler" and Id 5 gives "Boiler (5)". A null source
            // throws.
            return source.Description + " (" + source.Id + ")";
        }
    }
}

namespace DraraLix.Service.Properties
{
    internal static class Resources
    {
        internal const string ChannelInProcess = "The channel is being processed";
        /// <summary>
        /// The arguments are the port first, then the error.
        /// </summary>
        internal const string CommPortError = "Serial port error on {0}: {1}";
        internal const string ConnectingToHost = "Connecting to host {0}";
        internal const string ConnectionNotEstablished = "The connection to {0} was not established";
        internal const string ConnectioningToHttpServer = "Connecting to HTTP server {0}";
        internal const string HttpReceivingFailed = "Receiving from the HTTP server failed: {0}";
        /// <summary>
        /// The arguments are the source, the channel and the error, in that order.
        /// </summary>
        internal const string Info_ChannelStepReadErrorValue = "Source {0}, channel {1}: read error {2}";
        internal const string Info_ModbusRTUExceptionValue = "Modbus RTU exception: {0}";
        internal const string Info_SaveModbusTCPExceptionValue = "Saving value {0} of channel {1} failed: {2}";
        internal const string ModbusReadErrorText = "Modbus read error";
        internal const string OutFileHasError = "File {0} has an error: {1}";
        internal const string ReadChannelDataFailed = "Reading the channel data failed: {0}";
        internal const string RecordsBeyondRecoveryWindow = "Records beyond the recovery window of source {0}";
        internal const string RecoveryPrefix = "Recovery";
        internal const string SmartLoggerDataNotAvailable = "SmartLogger data not available for source {0}";
        internal const string SqlErrorChar = "'";
        /// <summary>
        /// The entry comes first and the source second.
        /// </summary>
        internal const string WorkingTableEntryNotFound = "Working table entry {0} of source {1} not found";
    }
}
