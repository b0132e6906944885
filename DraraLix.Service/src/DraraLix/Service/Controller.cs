using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Licensing;
using DraraLix.Service.Actions;
using DraraLix.Service.Proxies;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace DraraLix.Service
{
	internal sealed partial class Controller
	{

		#region "Properties"

		static ProductLicense _license;
		static Dictionary<int, WriterProxy> _writers;
		static readonly Helpers.HiPerfTimer timer = new Helpers.HiPerfTimer();
		static Thread _controllerThread;
		static ActionHandler _actionHandler;

		static bool _processingCommand;
		public static bool ProcessingCommand {
			get {
				return _processingCommand;
			}
			set {
				_processingCommand = value;
			}
		}

		#endregion

		#region "Accessors"

		private static bool _running = true;
		internal static bool IsRunning {
			get {
				return _running;
			}
		}

		private static bool _actionsAllowed;
		/// <summary>
		/// Reads the machine-level SCSERVICEDEBUG2 variable; only the value "true", in any case,
		/// turns tracing on.
		/// </summary>
		public static Thread CreateThread(ProductLicense license)
		{
            string environmentDebug = Environment.GetEnvironmentVariable("SCSERVICEDEBUG2", EnvironmentVariableTarget.Machine);

            if (environmentDebug != null) {
                switch (environmentDebug.ToLower()) {
                    case "true":
                        Debug.WriteLine("Debug enabled for service.");
                        _traceEnabled = true;
                        break;
                }
            }

			// controller class store a private reference to the product license
			_license = license;

			// store the current license data to the database
			LicenseAccessor.SetLicenseData(license);

			// create worker thread ( that actually does the logging )
			ThreadStart ts = new ThreadStart(Monitor);
			var thread = new Thread(ts);
			thread.Name = "Service.Controller";
			
			_controllerThread = thread;
			ApplicationHandlers.UIThreadCrashWatcher(_controllerThread);
			
			return _controllerThread;
		}

		#endregion

		#region "Controller main method"

		static bool _traceEnabled;

		/// <summary>
		/// Thread body created by CreateThread. Runs until Stop clears _running; writers are
		/// signalled to stop after the loop.
		/// </summary>
		public static void Monitor()
		{
			if (_traceEnabled) Debug.WriteLine("Entered Monitor");

			// attempt to initialize logging service - this has to be up and running for 
			// any of the operations to work correctly
			if (Initialize()) {
                // Logging is only usable after Initialize succeeds, so failures before this point
                // go to LogError and Debug output.
                Logging.Log("Service.Controller", LogLevel.Debug, LogCategory.System, "Monitor", Helpers.Runtime.AssemblyInfo.ProductVersion);
			} else {
				if (_traceEnabled) Debug.WriteLine("Initialize Service Failed");
				LogError();
				return;
			}

            if (_traceEnabled) Debug.WriteLine("Get Writer Configurations");

			// retrieve channel configurations and setup writers
			_writers = ChannelAccessor.GetWriterConfigurations(_license);
			// With no writer configuration the thread ends here and no monitoring loop runs.
			if (_writers == null) {
				if (_traceEnabled) Debug.WriteLine("There are no writers to start");
				UpdateStatus();
				LogError();
				return;
			}

            // start the action handler - the new way of doing things....
			if (LicenseAccessor.IsKeyEnabled(_license.Key, 21, false)) {
				_actionsAllowed = true;
                if (_traceEnabled) Debug.WriteLine("Starting action handers..");
                _actionHandler = new ActionHandler();
                ActionInvoker.Controller.SetDefaultHandler(_actionHandler);
			}

            if (_traceEnabled) Debug.WriteLine("Start writer threads");

			// start all writer threads
			foreach (var writer in _writers.Values) {
                writer.CreateThread(false);
			}

			try {
				if (_traceEnabled) Debug.WriteLine("Waiting for writers to start..");
				// Gives the writers one base interval to record a first read before the stall
				// checks begin.
				Thread.Sleep(Config.BaseInterval);

				// enter infinite loop - this is NOT a background thread and will not close until explicitly
				// told to. Best to create a thread somewhere else and start it to get this thread back
				do {

					if (_traceEnabled) Debug.WriteLine("Tick!");

					// start timer...
					timer.Start();

					if (_traceEnabled) Debug.WriteLine("Updating service status..");
					UpdateStatus();

                    // have to actively pull the worker thread reference...
                    if (_actionHandler != null) {
						// respawn action handler if the thread is ever aborted
						// on a normal basis, this should actually never happen!
						if (!_actionHandler.IsAlive && _actionsAllowed) {
							_actionHandler = new ActionHandler();
    					    ActionInvoker.Controller.SetDefaultHandler(_actionHandler);
						}
					}
					
					// check to see if any writer threads are not actually responding..
					if (_writers.Count > 0) {
						if (_traceEnabled) Debug.WriteLine("Checking writers..");
						foreach (WriterProxy writer in _writers.Values) {
							TimeSpan timespan;
							if (!Config.UseUniversalTime) {
								timespan = DateTime.Now - writer.LastRecordingTime;
							} else {
								timespan = DateTime.UtcNow - writer.LastRecordingTime;
							}

							// The allowance grows with each restart already made: with a 30 s
							// timeout, Retry 3 and two prior restarts, 180 s are subtracted before
							// the stall test.
							double totalSeconds = timespan.TotalSeconds - (writer.NumberOfRestarts * ((double)writer.SmallestInterval * Config.Retry));

							if (writer.State != WriterState.Deactivated && writer.State != WriterState.Starting) {
								// A writer counts as unresponsive only once the remaining silence
								// exceeds one full timeout times Config.Retry, so slow but live
								// readers are not recycled.
								if (totalSeconds > (double)writer.SmallestInterval * Config.Retry) {
									// writer thread has crashed.. attempt to shut down and re-start it....
									if(_traceEnabled) Debug.WriteLine("Reader '" + writer.Description + "' has stopped responding" );
									if(_traceEnabled) Debug.WriteLine("TotalSeconds: " + totalSeconds );
									if(_traceEnabled) Debug.WriteLine("ReadFailedCount: " + writer.NumberOfRestarts );
									if(_traceEnabled) Debug.WriteLine("Channel.Retry: " + Config.Retry );
									if(_traceEnabled) Debug.WriteLine("Attempting to shutdown and recycle reader '" + writer.Description + "'" );

                                    Logging.Log("Service.Controller", LogLevel.Warning, LogCategory.System, "Monitor", "Datalogger monitoring thread '" + writer.Description + "' has crashed!.  Datalogger will be restarted!");

									writer.End = true;	
                                    writer.State = WriterState.Stopping;

									//Wait up to 10 seconds for this works to stop or gracefully
                                    var writerTimeout = 0;
                                    // Polls once a second for up to ten seconds; the writer clears
                                    // _stopping when its loop has ended.
                                    for (writerTimeout = 0; writerTimeout < 10; writerTimeout++) {
                                        if (!writer.IsAlive) break;
                                        Thread.Sleep(Constants.ONE_SECOND);
                                    }
										
									// check to see if the thread thread failed to terminate correctly..
									if(writer.IsAlive){
                                        writer.KillThread();
                                    };
                                    Thread.Sleep(Constants.ONE_SECOND);
                                    // check to see if the max retries reached...
                                    if (writer.NumberOfRestarts >= MAXRETRYCOUNT) {
                                        // Stop retrying this reader - log event and move to next reader
                                        // The thread has failed to successfully start after the required number of retries
                                        Logging.Log("Service.Controller", LogLevel.FatalError, LogCategory.System, "Monitor", "Datalogger '" + writer.Description + "' has failed the maximum number of attempts to restart and will be disabled for '60' seconds.");

                                        // The count is left one below the limit, so after
                                        // reactivation a single further failure deactivates the
                                        // reader again.
                                        writer.NumberOfRestarts = MAXRETRYCOUNT - 1;
                                        writer.Activated = false;
                                        writer.State = WriterState.Deactivated;
                                        // Uses local time, and the reactivation check also uses
                                        // local time, so this pair does not follow
                                        // Config.UseUniversalTime.
                                        writer.DeactivateTime = DateTime.Now;
                                        // Skips the deactivation check below for this pass, so the
                                        // 60 second pause always starts on the next tick.
                                        continue;
                                    } else {
                                        // spawn the new writer thread...
                                        Logging.Log("Service.Controller", LogLevel.Warning, LogCategory.System, "Monitor", "Attempting to restart '" + writer.Description + "'.");

                                        // Restarts on the same proxy; the retry count rises only
                                        // after the start call returns.
                                        writer.CreateThread(true);
                                        writer.NumberOfRestarts = writer.NumberOfRestarts + 1;
                                        if (_traceEnabled) Debug.WriteLine("StartWriter _retryCount++ to " + writer.NumberOfRestarts);
                                        continue;
                                    }
								}
							}
							// The thread has been deactivated..
							if (writer.State == WriterState.Deactivated) {
								// Retry the thread if the deactivated time is at least sixty seconds
								TimeSpan deactivatedTimespan = DateTime.Now - writer.DeactivateTime;
								// Reactivation happens here by state change only; the stall test
								// above then applies again on later ticks.
								if (deactivatedTimespan.TotalSeconds >= 60) {
									// Reset the activeState of the thread back to true
									writer.Activated = true;
									// Update writerState of the thread to Writing
									writer.State = WriterState.Active;
								}
							}
						}
					}
                    
					// Check to see if licensed version has expired, if it has then stop reading data
					// The readingsPermitted variable will change to false if either the softwareExpiration
					// date has been exceeded or the number of readings becomes greater than the 
					// maximum allowed ie: specification
					if (LicenseAccessor.IsLicenseValid()) {
                        // Only turns readings off; nothing in this loop turns them back on.
                        if (!LicenseAccessor.IsKeyEnabled(((ProductLicense)_license).Key, 20)) { 	// 20 = Data Acquisition Key
							PermissionAccessor.SetReadingsPermitted(false);
							Logging.Log("Service.Controller", LogLevel.Warning, LogCategory.System, "Data Acquisition is not permitted", "Data Acquisition is not permitted by the license.");
                            AppLogger.AppLogger.Log("DraraLix.Service", "Data Acquisition is not permitted by the license.", EventLogEntryType.Warning, 100);
						}
					}
					
					// Check to see if there are any pending requests to be processed
                    if (LicenseAccessor.IsLicenseValid() && !RecoveryAccessor.Paused) {
						try {
							var pendingRequests = DataStore.GetPendingRequests();
							if (pendingRequests != null) {
								if (pendingRequests.Count > 0) {
									// suspended data collection - will resume after the
									// recovery jobs are complete..
                                    ProcessingCommand = true;
                                    // process the messages
									ProcessAndRemovePendingRequests(pendingRequests);
									if (_traceEnabled) Debug.WriteLine("Clearing writer message queues..");
									// notify writers to clear any old messages...	
									ClearMessageQueues(_writers);
								}
							}
						} catch (Exception ex) {
							Logging.Log("Service.Controller", LogLevel.FatalError, LogCategory.System, "Monitor", "Error checking for outstanding requests: " + ex.GetMessageAndStackTrace());

						}
					}

					// calculate difference between base interval and the time taken to process request...
					timer.Stop();
					// Sleeps only for the rest of the base interval, so each tick starts about
					// Config.BaseInterval apart; a tick longer than that starts the next one at
					// once.
					int delayMs = (int)(timer.Duration * 1000);
                  
					if (_traceEnabled) Debug.WriteLine("Delay: ");

                    if (delayMs < Config.BaseInterval ) {
						var intervalDuration = Config.BaseInterval - delayMs;
						Thread.Sleep(intervalDuration);
					}
					
				//go forever
				} while (_running);
				// if we get here then it means the service has been shut down and this main 
				// monitoring thread has exited..
				if (_traceEnabled) Debug.WriteLine("Service.Controller has shutdown.");

				// close individual writer threads
				foreach (var writer in _writers.Values) {
					if (_traceEnabled) {
                        AppLogger.AppLogger.Log("DraraLix.Service", "Closing writer '" + writer.Description + "'.");
					}
					writer.End = true;
					writer.State = WriterState.Stopping;
				}

			} catch (Exception ex) {
				// An exception raised by the abort in Stop arrives here after _running is false,
				// so it is not logged as an error.
				if(_traceEnabled && _running) Debug.WriteLine("An exception occurred during the background processing loop" + ex.GetMessageAndStackTrace());

				if (_running) {
                    Logging.Log("Service.Controller", LogLevel.FatalError, LogCategory.System, "Monitor", "An exception orrurred whilst monitoring connections" + ex.GetMessageAndStackTrace());
				}
			} finally {
				if (_traceEnabled) Debug.WriteLine("Monitor Exit (2)");
			}
		}

		/// <summary>
		/// Order matters: clear _running, interrupt writers and the action handler, wait, then
		/// close them, and abort the controller thread last.
		/// </summary>
		public static void Stop()
		{

			// stop the main controller loop							
			_running = false;
			
			// notify the action handler we are going down
            if (_actionHandler != null) {
				_actionHandler.Stop(true);
			}

            // notify the writers we are going down
			if (_writers != null) {
				if (_writers.Count > 0) {
					foreach (var writer in _writers.Values) {
						writer.End = true;
					}
				}
			}

			// give enough time for threads to exit gracefully..
			Thread.Sleep(500);
			
            if (_actionHandler != null) {
                ActionInvoker.Controller.ShutDown(_actionHandler);
            }

			if (_writers != null) {
				if (_writers.Count > 0) {
					foreach (var writer in _writers.Values) {
						if (_traceEnabled){
                            Debug.WriteLine("Stopping writer '" + writer.Description + "'.");
						}
						writer.KillThread();
					}
				}
			}

            PickResource.ColorResource.ResetActivityColor();
			
            // give other stuff time to catch up...?
			Thread.Sleep(Constants.ONE_SECOND);
			
            Logging.Log("Service.Controller", LogLevel.Warning, LogCategory.System, "Stop", "Service controller for '" + DataStore.GetProductInformation().GetProductFormattedName() + "' has stopped.");
			
            // Aborting raises ThreadAbortException in Monitor, ending any sleep in the loop.
            _controllerThread.Abort();

		}

		#endregion

		#region "Private Utility Methods"

		/// <summary>
		/// Order is database, logging, device protocols, hardware drivers; protocols must exist
		/// before any polling starts. Any exception reports false and goes to the event log.
		/// </summary>
		private static bool Initialize()
		{
            try {
                // initialize datastore first.. 
                if (Database.TestConnection(ConfigurationManager.GetConfigurationItem(ConfigurationItemKey.DatabaseConnectionString))) {
                    Database.SetConnectionString(ConfigurationManager.GetConfigurationItem(ConfigurationItemKey.DatabaseConnectionString));
                }

                // initialize logging subsystem second
                if (_traceEnabled) Debug.WriteLine(" System Initializing Logging Sub-System..");
                Logging.Initialize();

                // initialize device protocols next - this needs to happen before we start to poll for data
                if (_traceEnabled) Debug.WriteLine(" System Initializing Device Protocols..");
                Device.InitializeProtocols(); // adds all protocols..

                // initialize hardware specific device drivers last
                if (_traceEnabled) Debug.WriteLine(" System Initializing Hardware Device Drivers..");
                Factory.DataStore.Logger.RegisterLoggers();

                Logging.Log("Service.Controller", LogLevel.Debug, LogCategory.System, "System Initializing", "All systems initialized.");
                return true;
            } catch (Exception ex) {
                if (_traceEnabled) Debug.WriteLine(" System Initialization FAILED..");
                EventLogger.LogEvent("DraraLix.Service", ex.GetMessageAndStackTrace(), EventLogEntryType.Error, 1012, 1);
                return false;
            }
		}
		
		#endregion

	}

}
