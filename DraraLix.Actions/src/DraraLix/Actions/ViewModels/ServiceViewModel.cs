/*
 * Shows and controls two services, a data collection service and a scheduler, through
 * ControllerClient proxies obtained from ServiceControlHelper. Navigating to the screen runs
 * Initialize, which creates a client per service and marks that service controllable once the
 * client reports it installed. A two-second timer then polls each controllable service's status
 * while RefreshStatus is true, and navigating away clears that flag. Every service name sent to a
 * client first goes through Encrypt, which prefixes a timestamp and AES-encrypts the result. The
 * start, stop and restart commands are enabled from the client reference and the latest status
 * string, and errors are reported as messages through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Timers;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Actions.Interfaces;
using DraraLix.Actions.DraraLixServiceControllerReference;
using DraraLix.Common.BaseClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.Resources;

namespace DraraLix.Actions.ViewModels
{
    public class ServiceViewModel : ValidatingViewModel, IServiceViewModel, INavigationAware
    {
        /// <summary>
        /// Plain service name; it is only ever sent to a controller after passing through Encrypt,
        /// so each call carries a fresh timestamped ciphertext.
        /// </summary>
        private const string DATACOLLECTION_SERVICE_NAME = "DraraLixService";
        private const string SCHEDULER_SERVICE_NAME = "DraraLixScheduler";

        private readonly IDraraLixDbContext _dbContext;

        /// <summary>
        /// Last status string returned by the controller. It stays null until the first successful
        /// poll, so every data collection command is disabled until then.
        /// </summary>
        private string _statusDataCollectionService;
        private string _statusSchedulerService;
        /// <summary>
        /// Backing flag for RefreshStatus; the timer restarts itself after a tick only while this
        /// is true.
        /// </summary>
        private bool _refreshStatus;
        /// <summary>
        /// Created once, and only when at least one service is controllable; it stays null
        /// otherwise, which is why every use is null-checked.
        /// </summary>
        private Timer _timer;
        private string _userNameDataCollectionService;
        private string _passwordDataCollectionService;
        private string _startupModeDataCollectionService;
        private string _userNameSchedulerService;
        private string _passwordSchedulerService;
        private string _startupModeSchedulerService;
        private List<string> _startupModes;
        /// <summary>
        /// Set once in the constructor from a machine-level environment variable; when true,
        /// progress and errors are also written to the console.
        /// </summary>
        private readonly bool _traceEnabled;

        /// <summary>
        /// Becomes true only after the controller confirms the service is installed. It is cleared
        /// when a status poll fails, and that makes the next navigation run Initialize for this
        /// service again.
        /// </summary>
        private bool _dataCollectServiceControlEnabled;
        private bool _schedulerServiceControlEnabled;

        /// <summary>
        /// Null until Initialize obtains it; the CanExecute predicates test it so commands stay
        /// disabled without a client.
        /// </summary>
        private ControllerClient _scDataCollection;
        private ControllerClient _scScheduler;

        /// <summary>
        /// Reads the trace switch first, so the command setup below can already log. It then builds
        /// the commands, whose CanExecute results depend on the client fields and status strings
        /// that Initialize and the timer fill in later.
        /// </summary>
        public ServiceViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            _dbContext = new DraraLixDbContext();

            //Read from Environment variable
            string traceEnabled = System.Environment.GetEnvironmentVariable(ResourceStrings.TraceEnabled, EnvironmentVariableTarget.Machine);

            if (traceEnabled != null)
            {
                // ToLower makes the match case-insensitive, so "YES" or "Yes" also turn tracing
                // on; any other value, or a missing variable, leaves tracing off.
                if (string.Equals(traceEnabled.ToLower(), "yes"))
                {
                    Console.WriteLine(ResourceStrings.ServiceTraceEnabled);
                    _traceEnabled = true;
                }
            }

            try
            {
                //Assign the command objects to commands
                if (_traceEnabled)
                    Console.WriteLine(ResourceStrings.CommandsInitialization);
                OkCommand = new DelegateCommand(Ok);
                // Start is allowed only when the status equals the stopped resource string, and
                // stop and restart only when it equals the running one. Any other status, such as
                // a pending state, disables all three.
                StartDataCollectionServiceCommand = new DelegateCommand(StartDataCollectionService, () => (_scDataCollection != null && string.Equals(StatusDataCollectionService, ResourceStrings.StatusServiceStopped)));
                StopDataCollectionServiceCommand = new DelegateCommand(StopDataCollectionService, () => (_scDataCollection != null && string.Equals(StatusDataCollectionService, ResourceStrings.StatusServiceRunning)));
                RestartDataCollectionServiceCommand = new DelegateCommand(RestartDataCollectionService, () => (_scDataCollection != null && string.Equals(StatusDataCollectionService, ResourceStrings.StatusServiceRunning)));
                StartSchedulerServiceCommand = new DelegateCommand(StartSchedulerService,() => (_scScheduler != null && string.Equals(StatusSchedulerService, ResourceStrings.StatusServiceStopped)));
                StopSchedulerServiceCommand = new DelegateCommand(StopSchedulerService, () => (_scScheduler != null && string.Equals(StatusSchedulerService, ResourceStrings.StatusServiceRunning)));
                RestartSchedulerServiceCommand = new DelegateCommand(RestartSchedulerService, () => (_scScheduler != null && string.Equals(StatusSchedulerService, ResourceStrings.StatusServiceRunning)));
            }
            catch (EndpointNotFoundException ex)
            {
                if (_traceEnabled)
                    Console.WriteLine(string.Format(ResourceStrings.CommandTraceErrorInitialization, ex.Message));
                // In this branch only OkCommand is assigned again, and the failure is shown as an
                // error dialog rather than sent as an exception.
                ShowErrorDialog(_ag, ResourceStrings.CommandErrorInitialization, ex.Message);
                OkCommand = new DelegateCommand(Ok);
            }
            catch (Exception ex)
            {
                if (_traceEnabled)
                    Console.WriteLine(string.Format(ResourceStrings.CommandTraceErrorInitialization, ex.Message));
               
                HandleException(_ag, ResourceStrings.CommandErrorInitialization, ex);

                // After any other failure the service commands are replaced with ones whose
                // CanExecute is always false, so the buttons stay disabled for the life of this
                // instance.
                StartDataCollectionServiceCommand = new DelegateCommand(StartDataCollectionService, () => false);
                StopDataCollectionServiceCommand = new DelegateCommand(StopDataCollectionService, () => false);
                RestartDataCollectionServiceCommand = new DelegateCommand(RestartDataCollectionService, () => false);
                StartSchedulerServiceCommand = new DelegateCommand(StartSchedulerService, () => false);
                StopSchedulerServiceCommand = new DelegateCommand(StopSchedulerService, () => false);
                RestartSchedulerServiceCommand = new DelegateCommand(RestartSchedulerService, () => false);
            }
        }

        /// <summary>
        /// Status of the service datacollection
        /// </summary>
        public string StatusDataCollectionService
        {
            get { return _statusDataCollectionService; }
            set
            {
                SetProperty(ref _statusDataCollectionService, value, ServiceViewModelPropertyNames.StatusDataCollectionService);
            }
        }

        /// <summary>
        /// User name for the service datacollection
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string UserNameDataCollectionService
        {
            get { return _userNameDataCollectionService; }
            set
            {
                SetProperty(ref _userNameDataCollectionService, value, ServiceViewModelPropertyNames.UserNameDataCollectionService);
            }
        }

        /// <summary>
        /// Pasword for the service datacollection
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string PasswordDataCollectionService
        {
            get { return _passwordDataCollectionService; }
            set
            {
                SetProperty(ref _passwordDataCollectionService, value, ServiceViewModelPropertyNames.PasswordDataCollectionService);
            }
        }

        /// <summary>
        /// Start up mode for service datacollection
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string StartupModeDataCollectionService
        {
            get { return _startupModeDataCollectionService; }
            set
            {
                // SetProperty returns false when the value did not change, so the message below is
                // published only on a real change.
                if (!SetProperty(ref _startupModeDataCollectionService, value, ServiceViewModelPropertyNames.StartupModeDataCollectionService))
                    return;

                // Announces the new mode to listeners through WeakReferenceMessengerEvent with
                // this instance as sender; nothing else in this class reacts to it.
                WeakReferenceMessengerEvent.Publish(this, _startupModeDataCollectionService);
            }
        }

        /// <summary>
        /// Status of the service scheduler
        /// </summary>
        public string StatusSchedulerService
        {
            get { return _statusSchedulerService; }
            set
            {
                SetProperty(ref _statusSchedulerService, value, ServiceViewModelPropertyNames.StatusSchedulerService);
            }
        }

        /// <summary>
        /// User name for the service scheduler
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string UserNameSchedulerService
        {
            get { return _userNameSchedulerService; }
            set
            {
                SetProperty(ref _userNameSchedulerService, value, ServiceViewModelPropertyNames.UserNameSchedulerService);
            }
        }

        /// <summary>
        /// Pasword for the service scheduler
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string PasswordSchedulerService
        {
            get { return _passwordSchedulerService; }
            set
            {
                SetProperty(ref _passwordSchedulerService, value, ServiceViewModelPropertyNames.PasswordSchedulerService);
            }
        }

        /// <summary>
        /// Start up mode for service scheduler
        /// </summary>
        [ExcludeFromCodeCoverage]
        public string StartupModeSchedulerService
        {
            get { return _startupModeSchedulerService; }
            set
            {
                if (!SetProperty(ref _startupModeSchedulerService, value, ServiceViewModelPropertyNames.StartupModeSchedulerService))
                    return;

                // Same change-only publish as for the data collection mode.
                WeakReferenceMessengerEvent.Publish(this, _startupModeSchedulerService);

            }
        }

        /// <summary>
        /// Switches polling on or off. OnNavigatedTo sets it to true and OnNavigatedFrom to false,
        /// and Timer_Elapsed checks it after every tick to decide whether to keep polling.
        /// </summary>
        public bool RefreshStatus
        {
            get
            {
                return _refreshStatus;
            }
            set
            {
                if (!SetProperty(ref _refreshStatus, value, ServiceViewModelPropertyNames.RefreshStatus))
                    return;

                // When the timer has not been created yet, because no service was controllable,
                // the flag still changes but nothing is started.
                if (_refreshStatus)
                {
                    if (_timer != null)
                        _timer.Start();
                }
                else
                {
                    if (_timer != null)
                        _timer.Stop();
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public List<string> StartupModes
        {
            get
            {
                return _startupModes;
            }
            set
            {
                SetProperty(ref _startupModes, value, ServiceViewModelPropertyNames.StartupModes);
            }
        }

        /// <summary>
        /// The private setter means only Initialize and Timer_Elapsed can change whether the data
        /// collection controls are enabled.
        /// </summary>
        public bool DataCollectServiceControlEnabled
        {
            get
            {
                return _dataCollectServiceControlEnabled;
            }
            private set
            {
                SetProperty(ref _dataCollectServiceControlEnabled, value, ServiceViewModelPropertyNames.DataCollectServiceControlEnabled);
            }
        }

        public bool SchedulerServiceControlEnabled
        {
            get { return _schedulerServiceControlEnabled; }
            private set
            {
                SetProperty(ref _schedulerServiceControlEnabled, value, ServiceViewModelPropertyNames.SchedulerServiceControlEnabled);
            }
        }

        /// <summary>
        /// Command object to start the Data Collection Service
        /// </summary>
        public DelegateCommand StartDataCollectionServiceCommand { get; private set; }

        /// <summary>
        /// Command object to stop the Data Collection Service
        /// </summary>
        public DelegateCommand StopDataCollectionServiceCommand { get; private set; }

        /// <summary>
        /// Command object to restart the Data Collection Service
        /// </summary>
        public DelegateCommand RestartDataCollectionServiceCommand { get; private set; }

        /// <summary>
        /// Command object to start the Scheduler Service
        /// </summary>
        public DelegateCommand StartSchedulerServiceCommand { get; private set; }

        /// <summary>
        /// Command object to stop the Scheduler Service
        /// </summary>
        public DelegateCommand StopSchedulerServiceCommand { get; private set; }

        /// <summary>
        /// Command object to restart the Scheduler Service
        /// </summary>
        public DelegateCommand RestartSchedulerServiceCommand { get; private set; }

        /// <summary>
        /// Command object to ok
        /// </summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>
        /// Navigates the main region back to the shell home view; a failure there is sent as an
        /// exception message and does not propagate.
        /// </summary>
        private void Ok()
        {
            Exception exception = null;

            try
            {
                _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
            }
            catch (Exception ex)
            {
                exception = ex;
                HandleException(_ag, ResourceStrings.CommandError, exception);
            }
        }

        /// <summary>
        /// Initializes the service viewmodel
        /// </summary>
        private void Initialize()
        {
            // These locals only hold the caught exceptions; the reporting happens in each catch
            // block.
            Exception exDatacolletionService = null;
            Exception exSchedulerService = null;

            //Get the status of the Datacolletion service
            //But do not throw exception, because we want to check also the other service
            //So catch the error in stead. Report it later with the correct message
            try
            {
                // Already-controllable services are skipped, so calling this again after a partial
                // failure retries only the service that was not set up.
                if (!DataCollectServiceControlEnabled)
                {
                    if (_traceEnabled)
                        Console.WriteLine(ResourceStrings.GetStatusDataCollectionService);

                    // The client is created whether or not the service turns out to be installed.
                    // The CanExecute predicates therefore also rely on the status, which stays
                    // null until a poll succeeds.
                    _scDataCollection = ServiceControlHelper.GetNewServiceController(ResourceStrings.DatacollectionServiceEndPoint);
                    if (_scDataCollection != null)
                    {
                        if (_scDataCollection.ServiceInstalled(Encrypt(DATACOLLECTION_SERVICE_NAME)))
                        {
                            // The control flag is raised before the commands are re-evaluated, so
                            // their predicates see the new state.
                            DataCollectServiceControlEnabled = true;

                            if (StartDataCollectionServiceCommand != null)
                                StartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                            if (StopDataCollectionServiceCommand != null)
                                StopDataCollectionServiceCommand.RaiseCanExecuteChanged();
                            if (RestartDataCollectionServiceCommand != null)
                                RestartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is caught here rather than rethrown, so the scheduler check below
                // still runs when the data collection endpoint fails.
                exDatacolletionService = ex;
                if (_traceEnabled)
                    Console.WriteLine(string.Format(ResourceStrings.StatusServicesErrorTrace, ex.Message));
                ShowErrorDialog(_ag, ResourceStrings.StatusServicesInitializationError, ex.Message);
            }

            //Get the status of the scheduler service
            //But do not throw exception, because we want to check also the other service
            //So catch the error in stead. Report it later with the correct message
            try
            {
                if (!SchedulerServiceControlEnabled)
                {
                    if (_traceEnabled)
                        Console.WriteLine(ResourceStrings.GetStatusSchedulerService);

                    _scScheduler = ServiceControlHelper.GetNewServiceController(ResourceStrings.SchedulerServiceEndPoint);
                    if (_scScheduler != null)
                    {
                        if (_scScheduler.ServiceInstalled(Encrypt(SCHEDULER_SERVICE_NAME)))
                        {
                            SchedulerServiceControlEnabled = true;

                            if (StartSchedulerServiceCommand != null)
                                StartSchedulerServiceCommand.RaiseCanExecuteChanged();
                            if (StopSchedulerServiceCommand != null)
                                StopSchedulerServiceCommand.RaiseCanExecuteChanged();
                            if (RestartSchedulerServiceCommand != null)
                                RestartSchedulerServiceCommand.RaiseCanExecuteChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                exSchedulerService = ex;
                if (_traceEnabled)
                    Console.WriteLine(string.Format(ResourceStrings.StatusServicesErrorTrace, ex.Message));
                ShowErrorDialog(_ag, ResourceStrings.StatusServicesInitializationError, ex.Message);
            }

            // The timer is built only on the first Initialize that finds a controllable service;
            // later calls leave an existing timer untouched.
            if (_timer == null)
            {
                //Start the timer
                if (_traceEnabled)
                    Console.WriteLine(ResourceStrings.ServiceTimerInitialized);
                if (DataCollectServiceControlEnabled || SchedulerServiceControlEnabled)
                    InitializeTimer();
            }
        }

        /// <summary>
        /// Two-second interval. The handler is also run once right away, so statuses appear at once
        /// instead of after the first two seconds; the timer itself is started later by
        /// RefreshStatus or by the handler's finally block.
        /// </summary>
        private void InitializeTimer()
        {
            _timer = new Timer(2000);
            _timer.Elapsed += Timer_Elapsed;
            // On first navigation RefreshStatus is still false here, so this direct call does not
            // start the timer; OnNavigatedTo then sets RefreshStatus to true, which starts it.
            Timer_Elapsed(null, null);
        }

        /// <summary>
        /// Handles the timer elapsed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            string status = null;
            string statusScheduler = null;

            Exception ex = null;

            try
            {
                _timer.Stop();

                //Check the status of the datacollection service
                if (DataCollectServiceControlEnabled)
                {
                    try
                    {
                        status = _scDataCollection.GetStatus(Encrypt(DATACOLLECTION_SERVICE_NAME));
                        // Comparing with the stored value avoids raising property and CanExecute
                        // notifications on every two-second tick when nothing changed.
                        if (!string.Equals(status, StatusDataCollectionService))
                        {
                            StatusDataCollectionService = status;
                            if (StartDataCollectionServiceCommand != null)
                                StartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                            if (StopDataCollectionServiceCommand != null)
                                StopDataCollectionServiceCommand.RaiseCanExecuteChanged();
                            if (RestartDataCollectionServiceCommand != null)
                                RestartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                        }
                    }
                    catch
                    {
                        // Any failure of the status call turns control off for this service, so
                        // later ticks skip it. Only a later navigation that runs Initialize can
                        // turn it back on.
                        DataCollectServiceControlEnabled = false;
                        if (StartDataCollectionServiceCommand != null)
                            StartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                        if (StopDataCollectionServiceCommand != null)
                            StopDataCollectionServiceCommand.RaiseCanExecuteChanged();
                        if (RestartDataCollectionServiceCommand != null)
                            RestartDataCollectionServiceCommand.RaiseCanExecuteChanged();
                    }
                }

                //Check the status of the Scheduler Service
                if (SchedulerServiceControlEnabled)
                {
                    try
                    {
                        statusScheduler = _scScheduler.GetStatus(Encrypt(SCHEDULER_SERVICE_NAME));
                        if (!string.Equals(statusScheduler, StatusSchedulerService))
                        {
                            StatusSchedulerService = statusScheduler;
                            if (StartSchedulerServiceCommand != null)
                                StartSchedulerServiceCommand.RaiseCanExecuteChanged();
                            if (StopSchedulerServiceCommand != null)
                                StopSchedulerServiceCommand.RaiseCanExecuteChanged();
                            if (RestartSchedulerServiceCommand != null)
                                RestartSchedulerServiceCommand.RaiseCanExecuteChanged();
                        }
                    }
                    catch
                    {
                        // Same as for data collection: the scheduler is dropped from polling until
                        // Initialize succeeds again.
                        SchedulerServiceControlEnabled = false;
                        if (StartSchedulerServiceCommand != null)
                            StartSchedulerServiceCommand.RaiseCanExecuteChanged();
                        if (StopSchedulerServiceCommand != null)
                            StopSchedulerServiceCommand.RaiseCanExecuteChanged();
                        if (RestartSchedulerServiceCommand != null)
                            RestartSchedulerServiceCommand.RaiseCanExecuteChanged();
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached only by failures outside the per-service catches, such as the Stop call
                // on the timer; the error is shown as a dialog with a detailed message.
                ex = exception;

                if (_traceEnabled)
                    Console.WriteLine(string.Format(ResourceStrings.TimerElapsedErrorTrace, ex.Message));

                //Show a message dialog with the error
                ShowErrorDialog(_ag, ResourceStrings.TimerElapsedError, string.Format(ResourceStrings.TimerElapsedErrorDetailed, ex.Message));
            }
            finally
            {
                // Also runs after the direct first call from InitializeTimer, where a false
                // RefreshStatus leaves the timer stopped.
                if (RefreshStatus)
                    _timer.Start();
            }
        }

        /// <summary>
        /// Start the Datacollection service
        /// </summary>
        private void StartDataCollectionService()
        {
            Exception ex = null;

            try
            {
                // The boolean result of Start is assigned but not read; only an exception is
                // reported.
                bool success = _scDataCollection.Start(Encrypt(DATACOLLECTION_SERVICE_NAME));
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorStarting, ex);
            }
        }

        /// <summary>
        /// Stop the Datacollection service
        /// </summary>
        private void StopDataCollectionService()
        {
            Exception ex = null;

            try
            {
                // Errors are reported here and not rethrown, so a restart keeps going to its wait
                // loop even when the stop request failed.
                _scDataCollection.Stop(Encrypt(DATACOLLECTION_SERVICE_NAME));
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorStopping, ex);
            }
        }

        /// <summary>
        /// Method to restart the Datacollection service
        /// </summary>
        private void RestartDataCollectionService()
        {
            int index = 0;

            //A resart is actually the combination of stopping and starting the service

            Exception ex = null;

            try
            {
                index = 0;
                StopDataCollectionService();

                //Check the status of the service and wait for max. 35 seconds to heve stopped
                while (index < 35 && !string.Equals(_scDataCollection.GetStatus(Encrypt(DATACOLLECTION_SERVICE_NAME)), ResourceStrings.StatusServiceStopped))
                {
                    System.Threading.Thread.Sleep(1000);
                    index ++;
                }

                // The status is fetched once more after the loop, so a service that stopped during
                // the last sleep still gets started.
                if (string.Equals(_scDataCollection.GetStatus(Encrypt(DATACOLLECTION_SERVICE_NAME)), ResourceStrings.StatusServiceStopped))
                {
                    StartDataCollectionService();
                }
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorRestarting, ex);
            }
        }

        /// <summary>
        /// Start the Scheduler service
        /// </summary>
        private void StartSchedulerService()
        {
            Exception ex = null;

            try
            {
                bool success = _scScheduler.Start(Encrypt(SCHEDULER_SERVICE_NAME));
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorStarting, ex);
            }
        }

		/// <summary>
		/// Stop the Scheduler service
		/// </summary>
		private void StopSchedulerService()
        {
            Exception ex = null;

            try
            {
                _scScheduler.Stop(Encrypt(SCHEDULER_SERVICE_NAME));
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorStopping, ex);
            }
        }

		/// <summary>
		/// Restart the Scheduler service
		/// </summary>
		private void RestartSchedulerService()
        {
            int index = 0;

            //A resart is actually the combination of stopping and starting the service
            Exception ex = null;

            try
            {
                index = 0;

                StopSchedulerService();

                //Check the status of the service and wait for max. 35 seconds to heve stopped
                while (index < 35 && !string.Equals(_scScheduler.GetStatus(Encrypt(SCHEDULER_SERVICE_NAME)), ResourceStrings.StatusServiceStopped))
                {
                    System.Threading.Thread.Sleep(1000);
                    index ++;
                }

                if (string.Equals(_scScheduler.GetStatus(Encrypt(SCHEDULER_SERVICE_NAME)), ResourceStrings.StatusServiceStopped))
                {
                    // The extra second gives the scheduler a short pause between reaching the
                    // stopped state and the start request.
                    System.Threading.Thread.Sleep(1000);
                    StartSchedulerService();
                }
            }
            catch (Exception exception)
            {
                ex = exception;
                HandleException(_ag, ResourceStrings.ServiceCommandErrorRestarting, ex);
            }
        }

        /// <summary>
        /// Changes the start mode of the data collection service through WMI. It builds the object
        /// path from two resource strings and invokes the WMI method named in resources with the
        /// mode as its only argument.
        /// </summary>
        private void SetStartupModeDataCollectionService(string mode)
        {
            string path = null;
            ManagementObject manualObj = null;

            path = string.Format(ResourceStrings.WmiPathService, ResourceStrings.DataCollectionServiceName);
            manualObj = new ManagementObject(new ManagementPath(path));

            // The try/finally disposes the WMI object even when InvokeMethod throws; the exception
            // itself still reaches the caller.
            try
            {
                manualObj.InvokeMethod(ResourceStrings.WmiMethodChangeStartMode, new object[] {mode});
            }
            finally
            {
                manualObj?.Dispose();
            }
        }

        /// <summary>
        /// Derives a 16-byte (128-bit) key with PBKDF2 (Rfc2898DeriveBytes) from the resource pass
        /// string and the UTF-8 bytes of the resource salt. The inputs are fixed, so every call
        /// returns the same key, but each call performs the derivation again.
        /// </summary>
        internal static byte[] GetHashKey()
        {
            UTF8Encoding encoder = null;
            string hashString = null;
            string hashSalt = null;
            byte[] salt = null;
            Rfc2898DeriveBytes rfc2898 = null;

            encoder = new UTF8Encoding();
            hashString = ResourceStrings.HashString;
            hashSalt = ResourceStrings.HashSalt;
            salt = encoder.GetBytes(hashSalt);
            rfc2898 = new Rfc2898DeriveBytes(hashString, salt);
            return rfc2898.GetBytes(16);
        }

        /// <summary>
        /// Stamps the data with the current local time; because the timestamp changes on every
        /// call, repeated calls with the same name give different ciphertexts.
        /// </summary>
        internal static string Encrypt(string dataToEncrypt)
        {
            return Encrypt(dataToEncrypt, DateTime.Now);
        }

        /// <summary>
        /// Builds "timestamp-data", where the timestamp has 18 digits, and AES-encrypts its UTF-8
        /// bytes in the default CBC mode with PKCS7 padding. It returns the result as Base64.
        /// Example: the 17-character scheduler name gives 18+1+17 = 36 bytes, padding makes 48, and
        /// Base64 turns these into 64 characters.
        /// </summary>
        internal static string Encrypt(string dataToEncrypt, DateTime timestamp)
        {
            AesManaged aesAlg = null;
            byte[] key = null;
            MemoryStream msEncrypt = null;
            CryptoStream csEncrypt = null;
            byte[] bytesToEncrypt = null;

            dataToEncrypt = string.Concat(timestamp.ToString(@"yyyyMMddHHmmssffff"), @"-", dataToEncrypt);

            aesAlg = new AesManaged();
            key = GetHashKey();
            aesAlg.Key = key;
            // The derived 16-byte key is assigned to both Key and IV, so the receiving side needs
            // only the derived key to decrypt.
            aesAlg.IV = key;

            using (msEncrypt = new MemoryStream())
            {
                using (csEncrypt = new CryptoStream(msEncrypt, aesAlg.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    bytesToEncrypt = Encoding.UTF8.GetBytes(dataToEncrypt);
                    csEncrypt.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);

                    // FlushFinalBlock writes the padded last block; reading the stream before this
                    // call would yield a ciphertext with its final block missing.
                    csEncrypt.FlushFinalBlock();
                    csEncrypt.Close();

                    // MemoryStream.ToArray still returns the bytes after the CryptoStream has
                    // closed the underlying stream.
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }

        /// <summary>
        /// Perform initialization if navigated to
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (!DataCollectServiceControlEnabled || !SchedulerServiceControlEnabled)
            {
                Initialize();
            }

            RefreshStatus = true;
        }


        /// <summary>
        /// The regiontarget this object must be navigated to
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view,
            // which keeps the clients, flags and timer across visits.
            return true;
        }

        /// <summary>
        /// If navigated away
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Stops the timer. A tick already running will not restart it, because its finally
            // block checks this flag.
            RefreshStatus = false;
        }

        /// <summary>
        /// Helper property in stead of calling ValidatingViewModel.HasErrors directly
        /// </summary>
        bool IServiceViewModel.HasErrors => HasErrors;

        /// <summary>
        /// Helper property in stead of calling ValidatingViewModel.ErrorMessage directly
        /// </summary>
        string IServiceViewModel.ErrorMessage => ErrorMessage;

        /// <summary>
        /// Helper property in stead of calling BusinessViewModelBase.isBusy directly
        /// </summary>
        bool IServiceViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        /// <summary>
        /// Helper property in stead of calling BusinessViewModelBase.RefreshNeeded directly
        /// </summary>
        bool IServiceViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }

        /// <summary>
        /// The name the services screen is registered and navigated to under.
        /// </summary>
        public const string Progid = "ServicesSection";

        /// <summary>
        /// Sends a title and plain message as an error through the event aggregator.
        /// HandleException below sends the exception object instead.
        /// </summary>
        private static void ShowErrorDialog(IEventAggregator ag, string title, string message)
        {
            DraraLix.Common.Helpers.MessageSender.SendErrorMessage(ag, title, message);
        }

        private static void HandleException(IEventAggregator ag, string title, Exception ex)
        {
            DraraLix.Common.Helpers.MessageSender.SendException(ag, title, ex);
        }

    }
}
