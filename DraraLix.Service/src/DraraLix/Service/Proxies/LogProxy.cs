/*
 * Writes log entries to the database through LogBroker and, for severe enough levels, to a log
 * file, with optional Trace output. Trace output is switched on once, at type initialisation, by
 * the machine-level environment variable TraceSCService. A static mutex serialises the broker
 * writes of concurrent callers. The outcome of each file write is itself recorded as a database
 * entry.
 */
namespace DraraLix.Service.Proxies
{
    using System;
    using System.Data.Entity.Validation;
    using System.Diagnostics;
    using System.Threading;
    using System.Xml.Serialization;
    
    using DraraLix.DataLayer.DataClasses;

    using DraraLix.Service.Mediators;
    
    internal sealed class LogProxy
    {
        #region private consts
        #endregion
        #region private variables
        /// <summary>
        /// Unnamed, so it serialises threads of this process only; being a Mutex, it must be
        /// released by the thread that acquired it.
        /// </summary>
        private static Mutex mMutex;
        private static bool _traceEnabled;
        #endregion
        
        #region public static variables
        #endregion
        
        #region public functions
        static LogProxy()
        {
            mMutex = new Mutex(); 
            // Read once per process, so changing the variable takes effect only after a restart.
            string value = Environment.GetEnvironmentVariable("TraceSCService", EnvironmentVariableTarget.Machine);
            if (value != null)
            {
                // Only "1" after trimming enables tracing, e.g. " 1 " does but "true" does not.
                if (string.Equals(value.Trim(), "1"))
                {
                    Trace.WriteLine("Trace Enabled for DraraLix.Service");
                    _traceEnabled = true;
                }
            }
        }

        public LogProxy()
        {
        }
        
        /// <summary>
        /// Every call must be matched by Unlock on the same thread.
        /// </summary>
        public static void Lock()
        {
            try
            {
                mMutex.WaitOne();
            }
            catch(Exception e)
            {
                e.LogException();
                throw;
            }
        }
        
        public static void Unlock()
        {
            try
            {
                // ReleaseMutex throws when the calling thread does not own the mutex.
                mMutex.ReleaseMutex();
            }
            catch(Exception e)
            {
                e.LogException();
                throw;
            }
        }
        
        /// <summary>
        /// Calling this forces the static constructor to run, which sets up the mutex and the trace
        /// flag.
        /// </summary>
        public static void Initialise()
        {
            try
            {
            }
            catch (Exception e)
            {
                e.LogException();
                throw;
            }
        }

        public static void AddLogging(string psSource, DraraLix.DataLayer.DataClasses.LogLevel pLevel, DraraLix.DataLayer.DataClasses.LogCategory pCategory, string psFunction, string psMessage)
        {
            try
            {
                if (_traceEnabled)
                {
                    Trace.WriteLine("[" + psSource + "][" + psFunction + "] " + psMessage);
                }
                // An entry is written only when its level compares at or below
                // LogBroker.LogPriority; otherwise only the trace line above is produced.
                if(pLevel<=LogBroker.LogPriority)
                {
                    var LogItem = new DraraLix.DataLayer.DataClasses.LogItem()
                    {
                        Source = psSource,
                        Timestamp = DateTime.UtcNow,
                        Level = pLevel,
                        Category = pCategory,
                        Function = psFunction,
                        Message = psMessage
                    };
                    string ValidationError;
                    Lock();
                    try
                    {
                    bool Success = LogBroker.AddLogging(LogItem, out ValidationError);
                    if(!Success)
                    {
                        // A failed database write is noted in the file with the current UTC time.
                        DateTime normalised = DateTime.UtcNow;
                        LogBroker.WriteLogFile(normalised.ToString(), "LogProxy", "Validate", Strings.LogCannotWriteToDatabase, out ValidationError);
                    }

                    // File output has its own threshold, checked even if the database write
                    // failed.
                    if (pLevel <= LogBroker.FileLogPriority)
                    {
                        DateTime normalised = LogItem.Timestamp;
                        string FileError;
                        if (!LogBroker.WriteLogFile(normalised.ToString(), LogItem.Source, LogItem.Function, LogItem.Message, out FileError))
                        {
                            // Follow-up entries go straight to LogBroker, so they skip the level
                            // filter and cannot recurse into AddLogging; they carry no category.
                            LogItem = new DraraLix.DataLayer.DataClasses.LogItem()
                            {
                                Source = "LogProxy",
                                Timestamp = DateTime.UtcNow,
                                Level = LogLevel.Warning,
                                Function = "AddLogging",
                                Message = Strings.LogCannotWriteToFile + FileError
                            };
                            LogBroker.AddLogging(LogItem, out ValidationError);
                        }
                        else
                        {
                            LogItem = new DraraLix.DataLayer.DataClasses.LogItem()
                            {
                                Source = "LogProxy",
                                Timestamp = DateTime.UtcNow,
                                Level = LogLevel.Warning,
                                Function = "AddLogging",
                                Message = Strings.LogWrittenToFile + LogBroker.LogFileName
                            };
                            LogBroker.AddLogging(LogItem, out ValidationError);
                        }
                    }
                    }
                    finally
                    {
                        // This runs even when something above throws, so the mutex is always
                        // released by this thread.
                        Unlock();
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is logged with the full original arguments and then rethrown to the
                // caller.
                e.LogException(psSource, pLevel, pCategory, psFunction, psMessage);
                throw;
            }
        }
        #endregion
    }
}
