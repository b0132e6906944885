/*
 * Persists the collect engine's data through Entity Framework: it writes startup and shutdown
 * state rows, removes unprocessed commands, loads parameters, and builds per-source writers after
 * checking the license. Recorded values and overflow recoveries are buffered in static lists by
 * AddRecording and AddRecovery, then written to the database by Flush. A process-local mutex is
 * held by AddRecording and by each of Flush's two phases. One shared static context serves the
 * startup, shutdown, settings and configuration calls, while logging, flushing and recovery
 * queries each open and dispose their own context. GetConfiguration creates the WriterProxy
 * objects that callers later pass to AddRecording.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Licensing;
using SystemSettings = DraraLix.Service.Helpers.SystemSettings;
using System.Security.Policy;
using System.Linq.Expressions;

namespace DraraLix.Service.Proxies
{
    /// <summary>
    /// Holds only static state, so every instance and every caller shares the same context, lists,
    /// writers and trace flag.
    /// </summary>
    internal sealed class DbProxy
    {
        /// <summary>
        /// Reads the debug switch from the machine-level environment, so a value set for the user
        /// or the process is ignored.
        /// </summary>
        public DbProxy()
        {
            var enableSwString = Environment.GetEnvironmentVariable("DRARALIX_SERVICE_DEBUG", EnvironmentVariableTarget.Machine);
            // The match ignores case, so "on" or "On" also turn tracing on; an unset variable
            // gives null and leaves tracing off. The flag is static, so constructing one instance
            // enables tracing for every static method from then on.
            if (enableSwString != null && enableSwString.ToUpper().Equals("ON"))
            {
                _traceEnabled = true;
            }
        }
        
        
        
        #region fields

        /// <summary>
        /// Set by GetConfiguration and handed to each WriterProxy it builds; it stays null until
        /// GetConfiguration runs.
        /// </summary>
        static DraraLix.Licensing.ProductLicense _license = null;
        static bool _traceEnabled = false;

        /// <summary>
        /// Shared context used by Initialise, ShutDown, ReadSystemSettings and GetConfiguration; it
        /// lives for the whole process and is never disposed here.
        /// </summary>
        static readonly DraraLixDbContext db = new DraraLixDbContext();
        /// <summary>
        /// An unnamed mutex, so it only serializes threads within this process. A Mutex has thread
        /// affinity, so Unlock must run on the same thread that called Lock.
        /// </summary>
        static readonly Mutex mutex = new Mutex();
        /// <summary>
        /// Keyed by source id for recording writers and by 900000 plus the source id for PQDIF
        /// writers, so both kinds can coexist for one source.
        /// </summary>
        static readonly Dictionary<int, WriterProxy> writers = new Dictionary<int, WriterProxy>();
        /// <summary>
        /// Buffer filled by AddRecording and emptied by Flush; it is only touched while the mutex
        /// is held.
        /// </summary>
        static readonly List<RecordedValue> pendingRecordings = new List<RecordedValue>();
        /// <summary>
        /// Buffer filled through AddRecovery and written in one batch by Flush.
        /// </summary>
        static readonly List<Recovery> pendingRecoveries = new List<Recovery>();

        #endregion


        #region private helper functions

        static void Lock()
        {
            // Blocks until the mutex is owned; there is no timeout, so a thread that never unlocks
            // stalls every later AddRecording and Flush.
            try { bool lockTaken = mutex.WaitOne(); }
            catch (Exception ex)
            {
                throw;
            }
        }

        static void Unlock()
        {
            // ReleaseMutex throws if the calling thread does not own the mutex, which is why each
            // Lock is paired with an Unlock in a finally block on the same thread.
            try { mutex.ReleaseMutex(); }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Startup step: writes a state row, then removes commands that were never processed.
        /// Failures are logged with the innermost exception and not rethrown, so startup continues.
        /// </summary>
        public static void Initialise()
        {
            ServerState engineState = null;
            List<Command> commands = null;
            ServerState state = null;
            Exception ex = null;

            try
            {
                state = new ServerState();
                // DateCreated uses local time while DateUpdated uses UTC, and ShutDown stamps its
                // row the same way.
                state.DateCreated = DateTime.Now;
                state.DateUpdated = DateTime.UtcNow;
                state.Source = "Collect Engine";
                engineState = state;
                var ss = db.ServerStateLogging.Add(engineState);
                
                // Saved before the command cleanup, so the state row is kept even if the later
                // query or delete fails.
                int saved = db.SaveChanges();

                // cancel any old commands which were not yet processed by the Engine
                commands = db.Commands
                    .Where(c => c.ProcessTime == null)
                    .ToList();
                // The second save only runs when there is something to delete, so an empty command
                // table costs no extra round trip.
                if (commands.Count > 0)
                {
                    var cmds = db.Commands.RemoveRange(commands);
                    var saved2 = db.SaveChanges();
                    CollectEngine.Log("DbProxy.Initialise:", LogLevel.Info, LogCategory.Database, "Pending Commands", "All pending Commands have been removed" );
                }
            }
            catch (Exception e)
            {
                ex = e;
                // Walks to the innermost exception, because Entity Framework usually wraps the
                // database error inside update exceptions.
                while (ex.InnerException != null) { ex = ex.InnerException; }

                CollectEngine.Log("DbProxy.Initialise", LogLevel.FatalError, LogCategory.Database, "Constructor", ex.ToMessageAndCompleteStacktrace());

            }
        }

        /// <summary>
        /// Writes a second state row with the same source label that Initialise uses. Errors are
        /// logged, not rethrown, so shutdown always completes.
        /// </summary>
        public static void ShutDown()
        {
            ServerState engineState = null;
            Exception ex = null;
            try
            {
                var engineStates = db.ServerStateLogging;
                engineState = new ServerState();
                engineState.DateCreated = DateTime.Now;
                engineState.DateUpdated = DateTime.UtcNow;
                engineState.Source = "Collect Engine";

                engineStates.Add(engineState);

                int saved = db.SaveChanges();
            }
            catch (Exception e)
            {
                ex = e;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("DbProxy.ShutDown", LogLevel.FatalError, LogCategory.Database, "DbProxy.ShutDown", ex.ToMessageAndCompleteStacktrace());
            }
        }

        /// <summary>
        /// Copies every row of the parameter table into SystemSettings by name and value. Unlike
        /// Initialise, a failure here is rethrown as CollectException, so the caller cannot go on
        /// without settings.
        /// </summary>
        public static void ReadSystemSettings()
        {
            Parameter setting = null;                
            Exception ex = null;

            try
            {
                // Enumerating the DbSet runs the query against the shared context; rows already
                // added to SystemSettings stay there if a later row fails.
                foreach (var param in db.Parameters)
                {
                    setting = param;
                    SystemSettings.AddSystemParameter(setting.Name, setting.Value);
                }
            }
            catch (Exception e)
            {
                ex = e;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("DbProxy.ReadSystemSettings", LogLevel.FatalError, LogCategory.Database, "DbProxy.ReadSystemSettings", ex.ToMessageAndCompleteStacktrace());
                throw new CollectException("ReadSystemSettings, Reason=" + ex.ToMessageAndCompleteStacktrace());
            }
        }

        /// <summary>
        /// Validates the license, then builds a WriterProxy for each active source that has an
        /// endpoint and active channels. Each writer is added to the static writers dictionary,
        /// which is also returned. A LicenseException propagates after the engine is shut down. Any
        /// other top-level error is logged and null is returned.
        /// </summary>
        public static Dictionary<int, WriterProxy> GetConfiguration(ProductLicense license)
        {
            try
            {
                _license = license;

                string licenseError = "";
                // GetIntUserData fills licensedForSourceCount and reports problems through
                // licenseError; any non-empty error text aborts before the count is compared.
                int licensedForSourceCount = license.GetIntUserData(ref licenseError);
                if (!String.IsNullOrEmpty(licenseError))
                {
                    CollectEngine.Log("GetConfiguration", LogLevel.FatalError, LogCategory.Database, "License validation", "license aborted: " + licenseError);
                    // The engine is shut down before the exception is thrown, so the
                    // LicenseException reaches the caller after shutdown has already been
                    // requested.
                    CollectEngine.ShutDown(0);
                    throw new LicenseException(typeof(ProductLicense), _license, "license aborted: " + licenseError);
                }

                if (license.UserLicenseSourceCount < 10000)                     // "10000" denotes unlimited number of licensed sources
                {
                    if (license.UserLicenseSourceCount > 1)                     // "1" denotes trial version, which has no source count check
                    {
                        // Only a count greater than the limit fails. For example, with a limit of
                        // 25, a count of 25 passes and a count of 26 aborts.
                        if (licensedForSourceCount > license.UserLicenseSourceCount)
                        {
                            CollectEngine.Log("GetConfiguration", LogLevel.FatalError, LogCategory.Database, "License validation", "license aborted: source count configured=" + licensedForSourceCount + ", source count required=" + license.UserLicenseSourceCount);
                            CollectEngine.ShutDown(0);
                            throw new LicenseException(typeof(ProductLicense), _license, "license aborted: source count configured=" + licensedForSourceCount + ", source count required=" + license.UserLicenseSourceCount);
                        }
                    }
                }

                // Alarms are loaded eagerly together with the channels, so writers get complete
                // channel graphs in one query.
                var sources = db.Sources.Where(s => s.IsActive)
                    .Include(s => s.Channels.Select(c => c.Alarms));
                
                foreach (var source in sources)
                {
                    // Both empty branches skip the source entirely: virtual and external devices,
                    // and sources with neither a host nor a serial port, get no writer.
                    if (source.SourceType == SourceType.VirtualDevice || source.SourceType == SourceType.ExternalDevice)                   // overall information only, no runtime info required
                    {
                    }
                    else if (string.IsNullOrEmpty(source.Host) && source.SerialPort == null)
                    {
                    }
                    else
                    {
                        {
                            // Errors are caught per source, so one badly configured source is
                            // logged and skipped while the loop continues with the rest.
                            try
                            {
                                // validate any 'high speed recording' values
                                var channels = source.Channels.Where(c => c.IsActive).ToList();
                                // ToList never returns null, so only the Count check decides
                                // whether a recording writer is built.
                                if (channels != null)
                                {
                                    if (channels.Count > 0)
                                    {
                                        foreach (Channel c in channels)
                                        {
                                            // A channel without a reference is only traced and is
                                            // still handed to the writer.
                                            if (c.Reference == null)
                                                Trace.WriteLine("Channel=" + c.Name + " has no associated reference in Source=" + source.Name);

                                        }

                                        // recordings
                                        var writer = new WriterProxy(source, _license);
                                        // The writer's interval is the fastest channel's
                                        // frequency; channels at 10, 60 and 300 give 10.
                                        writer.SmallestInterval = channels.Min(c => c.RecordingFrequencySeconds);
                                        writer.AddChannels(channels);
                                        // Dictionary.Add throws on an existing key, for example if
                                        // GetConfiguration runs twice against the same static
                                        // dictionary; the per-source catch then logs and skips
                                        // that writer.
                                        writers.Add(writer.SourceId, writer);
                                    }
                                }
                                
                                // PQDIF retrieval gets its own writer, built even when the source
                                // has no active channels.
                                if (source.IsPqdif())
                                {
                                    if (source.PqdifRetrieval != PqdifRetrieval.None)
                                    {
                                        var writerP = new WriterProxy(source, _license, true);
                                        writerP.SmallestInterval = source.PqdifListProcessFrequencySeconds;
                                        // The offset keeps the key apart from the recording
                                        // writer's key: source 12 gives keys 12 and 900012.
                                        writers.Add(900000 + writerP.SourceId, writerP);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                CollectEngine.Log(source.GetType().ToString(), LogLevel.FatalError, LogCategory.System, "Configuring Source=" + source.Name + ", Serial=" + source.Serial, ex.ToMessageAndCompleteStacktrace());           // the operation is aborted, do not rethrow
                            }
                        }
                    }
                }
                // Returns the shared static dictionary itself, so later changes made through it
                // are visible here too.
                return writers;
            }
            catch (LicenseException e)
            {
                // Rethrown unchanged so the caller sees the license failure, and it is not
                // swallowed by the general handler below.
                throw;
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("Get Config", LogLevel.FatalError, LogCategory.Database, "Get Config", ex.ToMessageAndCompleteStacktrace());           // the operation is aborted but the service does not shutdown
            }

            // Reached only after a non-license failure outside the per-source loop; callers must
            // handle null, which differs from an empty dictionary.
            return null;
        }

        /// <summary>
        /// Add a RecordedValue.
        /// 1. The Channel iis the pending list of RecordedValues is updated.
        /// 2. if recordings per writer exceed max, then flush
        /// </summary>
        /// <param name="writer"></param>
        public static void AddRecording(WriterProxy writer, Channel channel)
        {
            Exception e = null;

            try
            {
                // Taken inside the try, so the finally block releases it on every path, including
                // the early return for zero filtering.
                Lock();

                // When zero filtering is active, no value is buffered and no recovery check or
                // flush request happens; the channel only keeps its last value.
                if (channel.Is0FilteringActive)
                {
                    channel.SetEarlierValueIf0(channel.LastValue);
                    return;
                }

                pendingRecordings.Add(channel.ToRecordedValue());

                // The writer's last recording time is taken from the value just buffered.
                writer.LastRecordingTime = channel.ToRecordedValue().Timestamp;
                if (CollectEngine.CheckIfOverflowingIsEnabled())
                {
                    if (writer.Type == SourceType.ModbusTcp || writer.Type == SourceType.ModbusRtu)          // ModbusDirect or ModbusStrataNet
                    {
                        // Only the two Modbus types are checked for gaps. The check compares the
                        // new value against channel.LastValue, so it must run before the next
                        // recording date is reset.
                        CheckAndAddRecovery( channel);
                    }
                }
                
                channel.ResetNextRecordingDateAfter(channel.ToRecordedValue());

                // Reaching the threshold only requests a flush; the flush runs later, after this
                // method releases the mutex. For example, with a limit of 500, the 500th buffered
                // value triggers the request.
                if (pendingRecordings.Count >= CollectEngine.MaxValuesToFlush)
                {
                    CollectEngine.RequestFlush();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failing value never stops the caller's
                // collect loop.
                e = ex;
                while (e.InnerException != null) { e = e.InnerException; }
                CollectEngine.Log("DbProxy.AddRecording", LogLevel.FatalError, LogCategory.Database, "Add Recording", e.ToMessageAndCompleteStacktrace());
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Add LogItem
        /// </summary>
        /// <param name="logItem"></param>
        public static bool AddLogging(LogItem logItem, out string error)
        {
            Exception e = null;
            DraraLixDbContext dbCtx = null;
            try
            {
                dbCtx = new DraraLixDbContext();
                try
                {
                    if (_traceEnabled)
                    {
                        Trace.WriteLine("SaveChanges,ADD,Log: " + logItem.ToMessageString());
                    }
                    dbCtx.Logging.Add(logItem);
                    int saved = dbCtx.SaveChanges();
                }
                finally
                {
                    if (dbCtx != null)
                    {
                        // Disposed before the result is set, so the context is released on both
                        // the success path and the failure path.
                        dbCtx.Dispose();
                    }
                }

                error = "";
                return true;
            }
            catch (Exception ex)
            {
                e = ex;
                while (e.InnerException != null) { e = e.InnerException; }
                if (_traceEnabled)
                {
                    Trace.WriteLine("SaveChanges,ADDFAIL,Log, reason:" + e.ToMessageAndCompleteStacktrace());
                }
                // On failure, error holds the innermost exception's message and stack trace; on
                // success it is an empty string.
                error = e.ToMessageAndCompleteStacktrace();
                return false;
            }
        }

        /// <summary>
        /// Add Recovery
        /// </summary>
        /// <param name="channel"></param>
        public static void AddRecovery(Channel channel, DateTime pTimestamp, Double liElapsedMilliseconds)
        {
            Recovery recovery = null;
            try
            {
                // The id is assigned here, so the row's key is fixed before it is ever saved.
                recovery = new Recovery { Id = Guid.NewGuid() };
                recovery.ChannelId = channel.Id;
                recovery.SourceId = channel.SourceId;
                recovery.DateAdded = DateTime.UtcNow;
                recovery.StartDate = pTimestamp;
                // For example, a start of 12:00:04.950 with 15050 ms elapsed gives an end of
                // 12:00:20.000.
                recovery.EndDate = pTimestamp.AddMilliseconds(liElapsedMilliseconds);
                pendingRecoveries.Add(recovery);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Flush pending RecordedValues and LogItems to DB
        /// </summary>
        public static void Flush()
        {
            DraraLixDbContext tempdb = null;
            RecordedValue record = null;
            Exception innerException = null;

            DraraLixDbContext tempdb2 = null;
            Recovery recovery = null;
            Exception ex2 = null;

            try
            {
                #region flushing channel recordings

                try
                {
                    Lock();
                    // An empty buffer skips opening a context at all.
                    if (pendingRecordings.Count > 0)
                    {
                        tempdb = new DraraLixDbContext();

                        try
                        {
                            if (_traceEnabled)
                            {
                                Trace.WriteLine("recordingmanager.flush, starting save to db");
                            }
                            // Each value is added and saved on its own, so one failing row (e.g. a
                            // duplicate key) is logged and skipped without losing the others. A
                            // failed entity is detached from tempdb, so later SaveChanges calls
                            // on the same context do not resend it.
                            foreach (var item in pendingRecordings)
                            {
                                record = item;
                                try
                                {
                                    tempdb.RecordedValues.Add(record);
                                    int savedc = tempdb.SaveChanges();
                                }
                                catch (Exception ex)
                                {
                                    tempdb.Entry(record).State = EntityState.Detached;
                                    innerException = ex;
                                    while (innerException.InnerException != null) { innerException = innerException.InnerException; }
                                    // A message containing this code is logged at Info, as the
                                    // existing comment marks it a duplicate; every other save
                                    // error is logged as fatal. The row is dropped in both cases.
                                    if (innerException.ToMessageAndCompleteStacktrace().Contains("2601"))
                                    {
                                        // 'duplicate' error
                                        CollectEngine.Log("DbProxy.Flush", LogLevel.Info, LogCategory.Database, "SaveChanges", innerException.ToMessageAndCompleteStacktrace());           // operation is aborted but the service does not shut down
                                    }
                                    else 
                                    {
                                        // Lock Timeout etc.
                                        CollectEngine.Log("DbProxy.Flush", LogLevel.FatalError, LogCategory.Database, "SaveChanges", innerException.ToMessageAndCompleteStacktrace());           // operation is aborted but the service does not shut down
                                    }
                                }                            
                            }
                        }
                        finally
                        {
                            if (tempdb != null)
                            {
                                tempdb.Dispose();
                            }
                        }

                        // Runs after the loop regardless of per-item failures, so rows that failed
                        // are discarded, not retried. The list survives only when an exception
                        // escapes the loop, for example when the context cannot be created.
                        pendingRecordings.Clear();

                        if (_traceEnabled)
                        {
                            Trace.WriteLine("recordingmanager.flush, succeeded");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex2 = ex;
                    if (_traceEnabled)
                    {
                        Trace.WriteLine("recordingmanager.flush, failed with reason:" + ex2.ToMessageAndCompleteStacktrace());
                    }
                    CollectEngine.Log("DbProxy.Flush", LogLevel.FatalError, LogCategory.Database, "DbProxy.Flush, Flushing Recordings", ex2.ToMessageAndCompleteStacktrace());
                    // List is only cleared if successful so all changes are still there in Pending ChannelRecordings
                    // do not rethrow
                }
                finally
                {
                    Unlock();
                }

                #endregion

                #region flushing channel overflow recoveries

                try
                {
                    // Released and re-acquired between the phases, so values added in between wait
                    // for the next Flush.
                    Lock();
                    if (pendingRecoveries.Count > 0)
                    {
                        tempdb2 = new DraraLixDbContext();
                        try
                        {
                            foreach (var item in pendingRecoveries)
                            {
                                recovery = item;

                                var serial = tempdb2.Recoveries.Add(recovery);
                            }
                            // All recoveries go in one SaveChanges, so a single bad row fails the
                            // whole batch.
                            int saved = tempdb2.SaveChanges();
                        }
                        finally
                        {
                            if (tempdb2 != null)
                            {
                                tempdb2.Dispose();
                            }
                        }
                        // Cleared only after the batch saved; on failure the list is kept and the
                        // same recoveries are sent again on the next Flush.
                        pendingRecoveries.Clear();
                    }
                }
                catch (Exception ex)
                {
                    ex2 = ex;
                    CollectEngine.Log("DbProxy.Flush", LogLevel.FatalError, LogCategory.Database, "DbProxy.Flush, Flushing Recoveries", ex2.ToMessageAndCompleteStacktrace());
                    // List is only cleared if successful so all changes are still there in Pending Recoveries
                    // do not rethrow
                }
                finally
                {
                    Unlock();
                }

                #endregion

            }
            catch (Exception ex)
            {
                Exception ex3 = ex;
                while (ex3.InnerException != null) { ex3 = ex3.InnerException; }
                CollectEngine.Log("DbProxy.Flush", LogLevel.FatalError, LogCategory.Database, "DbProxy.Flush", ex3.ToMessageAndCompleteStacktrace());
                // List is only cleared if successful so all changes are still there
                // do not rethrow
            }
        }

        /// <summary>
        /// Detects a gap between the channel's last value and the new value that exceeds the
        /// allowed interval, and queues a recovery covering it. Errors are logged and then rethrown
        /// to AddRecording, which logs them again.
        /// </summary>
        private static void CheckAndAddRecovery(Channel channel)
        {
            Int32 overflowMilliseconds = 0;
            Double overflowInMilliseconds = 0;
            Exception ex = null;

            try
            {
                if (channel.ToRecordedValue() != null && channel.LastValue != null)
                {
                    // With CollectCycle at 0 or 1, the threshold is the frequency plus 10000;
                    // otherwise it is frequency times cycle. For example, a frequency of 5000 and
                    // a cycle of 3 give 15000.
                    if (CollectEngine.CollectCycle <= 1)
                    {
                        overflowMilliseconds = channel.RecordingFrequencySeconds + 10000;
                    }
                    else
                    {
                        overflowMilliseconds = channel.RecordingFrequencySeconds * CollectEngine.CollectCycle;
                    }

                    // Positive when the new value is later than the last; a value at or before the
                    // last gives zero or less and never exceeds the threshold.
                    TimeSpan tsSpan = channel.ToRecordedValue().Timestamp.Subtract(channel.LastValue.Timestamp);
                    overflowInMilliseconds = tsSpan.TotalMilliseconds;

                    if (overflowInMilliseconds > overflowMilliseconds)
                    {
                        // For example, a frequency of 5000 and a gap of 20000: the start is last
                        // plus 4950 and the length is 15050, so the window ends exactly at the new
                        // value's timestamp.
                        CollectEngine.AddRecovery(channel, channel.LastValue.Timestamp.AddMilliseconds(channel.RecordingFrequencySeconds).AddMilliseconds(-50), overflowInMilliseconds - channel.RecordingFrequencySeconds + 50);
                    }
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("CheckAndAddRecovery", LogLevel.FatalError, LogCategory.Database, "CheckAndAddRecovery", ex.ToMessageAndCompleteStacktrace());           // operation is aborted but the service does not shut down
                throw;
            }
        }

        /// <summary>
        /// Returns unprocessed recoveries, oldest start first. Source and its channels are eagerly
        /// loaded because the context is disposed before the caller sees the list. It returns null
        /// on failure, not an empty list.
        /// </summary>
        public static List<Recovery> GetRecoveries()
        {
            DraraLixDbContext db = null;
            Exception ex = null;
            try
            {
                db = new DraraLixDbContext();
                var recoveriesDB = 
                    db.Recoveries
                    .Where(r => r.ProcessTime == null)
                    .OrderBy(r => r.StartDate)
                    .Include(r => r.Source)
                    .Include(r=>r.Source.Channels);
                // ToList runs the query before the finally block disposes the context, so the list
                // is fully loaded when returned.
                return recoveriesDB.ToList();
            }
            catch (Exception ex2)
            {
                ex = ex2;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("GetRecoveries", LogLevel.Warning, LogCategory.Database, "GetRecoveries", ex.ToMessageAndCompleteStacktrace());           // operation is aborted but the service does not shut down
                return null;
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads the whole unit table through a short-lived context; errors are logged as warnings
        /// and give null.
        /// </summary>
        public static List<Unit> GetUnits()
        {
            DraraLixDbContext db = null;
            Exception ex = null;
            try
            {
                db = new DraraLixDbContext();
                return db.Units.ToList();
            }
            catch (Exception ex2)
            {
                ex = ex2;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("GetUnits", LogLevel.Warning, LogCategory.Database, "GetUnits", ex.ToMessageAndCompleteStacktrace());           // not fatal
                return null;
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }
        }

        /// <summary>
        /// Marks one recovery as processed with a UTC timestamp, so GetRecoveries stops returning
        /// it. An id with no matching row does nothing. A database failure is logged and rethrown
        /// as CollectException.
        /// </summary>
        public static void SetProcessedRecovery(Recovery pRecovery)
        {
            DraraLixDbContext db = null;
            Recovery r = null;
            Exception ex = null;
            try
            {
                db = new DraraLixDbContext();
                try
                {
                    // The row is looked up by id in a fresh context, so the passed object need not
                    // be attached to any context.
                    var dbItem =
                            db.Recoveries.Where(p => p.Id == pRecovery.Id)
                            .FirstOrDefault();
                    if (dbItem != null)
                    {
                        dbItem.ProcessTime = DateTime.UtcNow;
                        int saved = db.SaveChanges();
                    }
                }
                finally
                {
                    if (db != null)
                    {
                        db.Dispose();
                    }
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                while (ex.InnerException != null) { ex = ex.InnerException; }
                CollectEngine.Log("SetProcessedRecovery", LogLevel.FatalError, LogCategory.Database, "SetProcessedRecovery", ex.ToMessageAndCompleteStacktrace());
                throw new CollectException("SetCommand, Reason=" + ex.ToMessageAndCompleteStacktrace());
            }
        }

        #endregion
    }
}
