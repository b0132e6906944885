namespace DraraLix.Service.Resources
{
    using System;
    using Support;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]

    public class ModuleStrings
    {
        #region Fields

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        #endregion Fields

        #region Constructors

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]

        internal ModuleStrings()
        {
        }

        #endregion Constructors

        #region Properties

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                global::System.Resources.ResourceManager temp = null;

                try
                {
                    if (object.ReferenceEquals(resourceMan, null))
                    {
                        temp = new global::System.Resources.ResourceManager("DraraLix.Service.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception, new object[] { temp });
                    throw;
                }
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]

        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                try
                {
                    return resourceCulture;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
            set
            {
                try
                {
                    resourceCulture = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception, new object[] { value });
                    throw;
                }
            }
        }

        public static string licenseMessageClientLicenseNotForService
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("licenseMessageClientLicenseNotForService", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string licenseMessagePointCalculationFailed
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("licenseMessagePointCalculationFailed", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string licenseMessageTooManyChannelDefined
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("licenseMessageTooManyChannelDefined", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string licenseMessageTooManyPointsUsed
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("licenseMessageTooManyPointsUsed", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string licenseMessageTooManySourcesDefined
        {
            get
            {

                try
                {
                    return ResourceManager.GetString("licenseMessageTooManySourcesDefined", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string licenseMessageValidationFailedStatusIs
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("licenseMessageValidationFailedStatusIs", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageActionTypeNotRecognized
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageActionTypeNotRecognized", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCollectingDataTerminated
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCollectingDataTerminated", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCollectingForRecorder
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCollectingForRecorder", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageConnectionToPortFailed
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageConnectionToPortFailed", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageControllerInitialized
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageControllerInitialized", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageControllerStopped
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageControllerStopped", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotAddClient
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotAddClient", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotConnectToDevice
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotConnectToDevice", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotCreateConnection
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotCreateConnection", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotGetLastRecordedValue
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotGetLastRecordedValue", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotInstantiateClass
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotInstantiateClass", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotInstantiateDevice
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotInstantiateDevice", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotOpenSerialPort
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotOpenSerialPort", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotReadData
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotReadData", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCouldNotReadUnitFactor
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCouldNotReadUnitFactor", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCreatingThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCreatingThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageCreatingThreadTerminated
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageCreatingThreadTerminated", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageDataIsNotAvailableAnymore
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageDataIsNotAvailableAnymore", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageDidNotReceiveData
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageDidNotReceiveData", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageEmailAlreadySent
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageEmailAlreadySent", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageEmailBodyError
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageEmailBodyError", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageEmailSubjectError
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageEmailSubjectError", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageErrorWhileMonitoringThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageErrorWhileMonitoringThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageErrorWhileRecovering
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageErrorWhileRecovering", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageFailedToAddLoggingToDatabase
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageFailedToAddLoggingToDatabase", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageFailedToWriteRegister
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageFailedToWriteRegister", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageKillingThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageKillingThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageKillThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageKillThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoAnswerFromStation
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoAnswerFromStation", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoData
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoData", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoModbusMasterFoundForClient
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoModbusMasterFoundForClient", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoModbusMasterFoundForPort
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoModbusMasterFoundForPort", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoMutexFoundForClient
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoMutexFoundForClient", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoMutexFoundForPort
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoMutexFoundForPort", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageNoSmartcontrolConnectForClient
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageNoSmartcontrolConnectForClient", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageProtocolNotSpecified
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageProtocolNotSpecified", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageReadingIntervalExceeded
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageReadingIntervalExceeded", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageReceiveReturnedFalse
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageReceiveReturnedFalse", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageRecorderIsReconnected
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageRecorderIsReconnected", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageRecoveryNotPartOfLicense
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageRecoveryNotPartOfLicense", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageRestartThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageRestartThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageRestartThreadThresholdExceeded
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageRestartThreadThresholdExceeded", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageRestartThreadThresholdExceededDebug
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageRestartThreadThresholdExceededDebug", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageSendingEmailFailed
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageSendingEmailFailed", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageSendingEmailSucceeded
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageSendingEmailSucceeded", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageServiceDescription
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageServiceDescription", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageStartPing
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageStartPing", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageStartThread
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageStartThread", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageThreadCouldNotBeAborted
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageThreadCouldNotBeAborted", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageUnknownChannelNumber
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageUnknownChannelNumber", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageUnknownLanguage
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageUnknownLanguage", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageValueHasWrongFormat
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageValueHasWrongFormat", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageValueIsAboveLimit
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageValueIsAboveLimit", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        public static string messageValueIsBelowLimit
        {
            get
            {
                try
                {
                    return ResourceManager.GetString("messageValueIsBelowLimit", resourceCulture);
                }
                catch (Exception exception)
                {
                    ExceptionLogger.DebugErrorStringToFile(exception);
                    throw;
                }
            }
        }

        #endregion Properties
    }
}
