/*
 * Runs the program as a Windows service. The constructor sets the service flags, turns on
 * event-log tracing when the machine-level Tracing variable is ON, and hooks assembly resolution
 * to the application base. OnStart builds a file-stored ProductLicense from the LicensePath
 * setting and lets ValidateLicense throw if the license fails; only after that does it start the
 * controller thread with the license. OnStop and OnShutdown halt a running controller before
 * handing over to ServiceProxy. Most methods log exceptions with their local state through
 * ExceptionLogger and rethrow them.
 */
namespace DraraLix.Service
{
    using System;
    using System.Configuration;
    using System.ComponentModel;
    using System.ServiceProcess;
    using System.Threading;
    using LogicNP.CryptoLicensing;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.Licensing;
    using DraraLix.Service.Proxies;
    using DraraLix.Service.Resources;
    using Support;

    [Serializable]

    public sealed class DraraLixService : ServiceBase
    {
        #region Fields

        /// <summary>
        /// Created in OnStart, then read by ValidateLicense and handed to the controller, so
        /// ValidateLicense must not run before OnStart has set it.
        /// </summary>
        private ProductLicense _license;

        /// <summary>
        /// Set once in the constructor; every trace message written to the event log is guarded by
        /// this flag.
        /// </summary>
        private bool _traceEnabled;

        private static Thread _controllerThread;

        #endregion Fields

        #region Platform
#pragma warning disable 0108

        private System.ComponentModel.IContainer components;

#pragma warning restore 0108

        public DraraLixService()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.ServiceName = ModuleStrings.messageServiceDescription;
            // The event log source uses the same resource string as the service name, so entries
            // written by AutoLog appear under that name.
            this.EventLog.Source = this.ServiceName;
            this.CanPauseAndContinue = false;
            // CanShutdown and CanStop let the service controller call OnShutdown and OnStop; pause
            // and session-change notifications stay off.
            this.CanShutdown = true;
            this.CanHandleSessionChangeEvent = false;
            this.AutoLog = true;
            this.CanStop = true;

            // set trace flag
            string traceTemp = Environment.GetEnvironmentVariable("Tracing", EnvironmentVariableTarget.Machine);
            if (traceTemp != null)
            {
                // The comparison is against the upper-cased value, so on, On and ON all enable
                // tracing; any other value, or an unset variable, leaves it off.
                if (traceTemp.ToUpper().CompareTo("ON") == 0)
                {
                    _traceEnabled = true;
                    EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "Constructor" + " - " + "Trace informations enabled");
                }
            }
            
            // add event handler for assembly resolve in case the directory is part of the path
            if (String.IsNullOrEmpty(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase))
            {
                // Without an application base there is no directory to resolve from, so the
                // handler is skipped; the trace flag set above still applies.
                return;
            }

            if (_traceEnabled)
            {
                EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "Constructor" + " - " + "Event handler for assembly resolve added with paths '" + System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "' and '" + "bin'");
            }
            AssemblyResolveProxy.AddAssemblyResolveHandler(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase);
        }

        #endregion Platform

        #region Methods

        protected override void OnStart(string[] args)
        {
            string tempPath = null;

            try
            {
                if (_traceEnabled)
                {
                    EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "OnStart" + " - " + "Started");
                }

                // A value containing a backslash is taken as a full path; otherwise it is joined
                // to the base directory, so license.lic becomes that directory plus license.lic. A
                // missing setting makes Contains throw, which is logged and rethrown, so the
                // service fails to start.
                if (ConfigurationManager.AppSettings["LicensePath"].Contains("\\"))
                {
                    tempPath = ConfigurationManager.AppSettings["LicensePath"];
                }
                else
                {
                    tempPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LicensePath"]);
                }
                _license = new ProductLicense(LicenseStorageMode.ToFile, tempPath, "<product-code>");

                // Validation comes before base.OnStart and the controller start, so an invalid
                // license throws here and no controller thread is created.
                ValidateLicense();
                base.OnStart(args);
                _controllerThread = ControllerProxy.StartController(_license);

                if (_traceEnabled)
                {
                    EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "OnStart" + " - " + "Finished if successful");
                }
            }
            catch (Exception exception)
            {
                // tempPath is logged so the resolved license location shows up in the error file;
                // rethrowing from OnStart makes the service start fail.
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this, args, tempPath });
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                // Halt is only called when the controller reports it is running, so stopping a
                // service whose controller never started goes straight to ServiceProxy.
                if (DraraLixController.Running)
                {
                    DraraLixController.Halt();
                }
                ServiceProxy.StopService(this);
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        protected override void OnShutdown()
        {
            try
            {
                if (DraraLixController.Running)
                {
                    DraraLixController.Halt();
                }
                ServiceProxy.ShutdownService(this);
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        /// <summary>
        /// Checks the license in three stages (product match, status, functionality) and throws
        /// LicenseException at the first failure; returning normally means the license is accepted.
        /// </summary>
        private void ValidateLicense()
        {
            bool clientProductFound = false;
            string clientProductName = null;

            try
            {
                if (_traceEnabled)
                {
                    EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "OnStart" + " - " + "Validating license");
                }

                // add/update definition
                LicenseProxy.AddLicenseProduct(_license.CryptoLicense, "<product-name>");
                LicenseProxy.AddLicenseProductFeature(_license.CryptoLicense, "<feature-name>");
                // When this check returns false, the stored license is deleted and invalidated
                // with a message; execution then continues to the status checks rather than
                // returning.
                if (!LicenseProxy.AddLicenseProductFeature(_license.CryptoLicense))
                {
                    if (_traceEnabled)
                    {
                        EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "OnStart" + " - " + "License does not match, deleting file '" + LicenseProxy.GetStorageLocation(_license.CryptoLicense) + "'");
                    }
                    _license.CryptoLicense.Delete(LicenseStorageMode.None);
                    LicenseProxy.InvalidateLicense(_license.CryptoLicense, ModuleStrings.licenseMessageClientLicenseNotForService);
                }
                // clientProductFound takes the result of IsGenericProduct; a generic product whose
                // license also names a client product is refused, with that client product name in
                // the message.
                clientProductFound = _license.IsGenericProduct();
                if (clientProductFound && _license.CryptoLicense.HasClientProduct())
                {
                    clientProductName = _license.CryptoLicense.GetClientProductName();
                    _license.CryptoLicense.IsTrialProduct();
                    throw new LicenseException(typeof(CryptoLicense), _license, String.Format(ModuleStrings.licenseMessageClientLicenseNotForService, clientProductName));
                }

                // check status
                if (_license.CryptoLicense.IsTrialLicense())
                {
                    // Inside the trial branch, a license for a generic product is accepted only
                    // with status Valid.
                    if (clientProductFound)
                    {
                        if ((_license.CryptoLicense.GetLicenseStatus() != LicenseStatus.Valid))
                        {
                            throw new LicenseException(typeof(CryptoLicense), _license, ModuleStrings.licenseMessageValidationFailedStatusIs + LicenseProxy.GetLicenseStatusName(_license, _license.CryptoLicense.GetLicenseStatus()));
                        }
                    }
                    else if ((_license.CryptoLicense.GetLicenseStatus() != LicenseStatus.Valid))
                    {
                        // A trial license for any other product is also accepted with status
                        // RemainingUsesExpired.
                        if ((_license.CryptoLicense.GetLicenseStatus() != LicenseStatus.RemainingUsesExpired))
                        {
                            throw new LicenseException(typeof(CryptoLicense), _license, ModuleStrings.licenseMessageValidationFailedStatusIs + LicenseProxy.GetLicenseStatusName(_license, _license.CryptoLicense.GetLicenseStatus()));
                        }
                    }
                }
                else if ((_license.CryptoLicense.GetLicenseStatus() != LicenseStatus.Valid))
                {
                    // A non-trial license is accepted with status Valid or LicenseDetailsChanged;
                    // any other status throws with its name appended to the message.
                    if ((_license.CryptoLicense.GetLicenseStatus() != LicenseStatus.LicenseDetailsChanged))
                    {
                        throw new LicenseException(typeof(CryptoLicense), _license, ModuleStrings.licenseMessageValidationFailedStatusIs + LicenseProxy.GetLicenseStatusName(_license, _license.CryptoLicense.GetLicenseStatus()));
                    }
                }

                // check functionality
                if ((!LicenseProxy.GetAllowedPointOrSourceNumberDefinition(_license.CryptoLicense, 2)))
                {
                    // The last check passes 2 to GetAllowedPointOrSourceNumberDefinition; a false
                    // result stops the start with the point calculation message.
                    throw new LicenseException(typeof(CryptoLicense), _license, ModuleStrings.licenseMessagePointCalculationFailed);
                }

                if (_traceEnabled)
                {
                    EventLogProxy.WriteToEventLog(ModuleStrings.messageServiceDescription + " - " + "OnStart" + " - " + "Successfully checked");
                }
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this, clientProductFound, clientProductName });
                throw;
            }
        }

        /// <summary>
        /// Creates the component container and sets ServiceName; the constructor then assigns the
        /// same resource string again.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                // 
                // DraraLixService
                // 
                this.components = new System.ComponentModel.Container();
                this.ServiceName = ModuleStrings.messageServiceDescription;
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { this });
                throw;
            }
        }

        #endregion Methods
    }
}
