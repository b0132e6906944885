/*
 * Keeps one connection per device key, created through a shared Kenwo instance, and serializes
 * each read and close on it with a per-key Mutex. AddClient stores a connection only if it reports
 * Connected, and registers a Mutex for the key at the same time. The read methods and CloseClient
 * then lock that Mutex, use the stored connection, and release the lock in a finally block on the
 * same thread. Failures in these methods are logged and turned into false. CloseClient removes
 * both entries, so the next AddClient starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using KENWOINTERFACELib;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Service.Proxies
{
    #region [ Using ]


    #endregion

    
    /// <summary>
    /// SmartControlProxy sınıfı, cihazların SmartControl'la iletişimini sağlamak için eklendi
    /// </summary>
    internal sealed class SmartControlProxy
    {
        #region [ Private Static Variables ]

        /// <summary>
        /// One static instance creates every connection through AddServer, whatever the key.
        /// </summary>
        private static readonly Kenwo kenwo = new Kenwo();
        /// <summary>
        /// Holds only connections that reported Connected when added; entries are removed again
        /// when found disconnected or closed. Both dictionaries are concurrent, because callers
        /// read them on their own threads while AddClient and CloseClient add and remove entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IKenwoConnection> smartcontrols = new ConcurrentDictionary<string, IKenwoConnection>();
        /// <summary>
        /// Holds one Mutex per key, added by AddClient on the first successful connection and
        /// removed only by CloseClient. The read methods treat a key with no entry here as never
        /// opened and return false without touching the device.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Mutex> mutex = new ConcurrentDictionary<string, Mutex>();
        /// <summary>
        /// Set only by the static constructor, so it is fixed for the life of the process.
        /// </summary>
        private static bool _traceEnabled;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Runs once before the class is first used. Tracing is on only when the machine-level
        /// variable exists and, lowercased, equals Constants.On; a missing variable leaves it off.
        /// </summary>
        static SmartControlProxy()
        {
            var traceVariable =
                Environment.GetEnvironmentVariable(Constants.DraraLixTrace, EnvironmentVariableTarget.Machine);
            if (traceVariable != null)
            {
                if (traceVariable.ToLower().Equals(Constants.On))
                {
                    _traceEnabled = true;
                }
            }
        }

        public SmartControlProxy()
        {
        }

        #endregion
        
        #region [ Private Methods ]

        /// <summary>
        /// Blocks until this thread owns the key's Mutex, and throws if the key has no Mutex, which
        /// is why callers check the key first. WaitOne without a timeout either returns true or
        /// throws, so its result is not needed.
        /// </summary>
        private static void Lock(string key)
        {
            try
            {
                if (mutex.ContainsKey(key))
                {
                    var tag = mutex[key].WaitOne();
                }
                else
                    throw new Exception("Mutex'te key bulunmuyor. " + key);
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key);
                throw;
            }
        }

        /// <summary>
        /// ReleaseMutex throws when the calling thread does not own the Mutex, so this must run on
        /// the thread that called Lock.
        /// </summary>
        private static void Unlock(string key)
        {
            try
            {
                if (mutex.ContainsKey(key))
                {
                    mutex[key].ReleaseMutex();
                }
                else
                    throw new Exception("Mutex'te key bulunmuyor. " + key);
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key);
                throw;
            }
        }

        #endregion

        #region [ Internal Methods ]

        /// <summary>
        /// Returns true when the key already has a live connection or when a new one reports
        /// Connected. A null or unconnected result is not stored and gives false, as does any
        /// logged failure. On the first call for a key there is no Mutex yet, so
        /// CheckClientIsConnected returns false without locking and AddServer is called directly.
        /// </summary>
        internal static bool AddClient(string key, int portNumber, string password)
        {
            IKenwoConnection client = null;
            Mutex deviceMutex = null;
            Exception ex = null;

            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("AddClient StartTime key:{0}", key);
                    }

                    if (CheckClientIsConnected(key))
                        return true;

                    client = null;
                    client = kenwo.AddServer(key, portNumber, password);
                    if (client != null && (bool)client.Connected)
                    {
                        // Locking the dictionary object makes the check and add of both entries
                        // one step against other AddClient calls, so only one Mutex is created per
                        // key.
                        lock (mutex)
                        {
                        if (!smartcontrols.ContainsKey(key))
                            smartcontrols.TryAdd(key, client);

                        if (!mutex.ContainsKey(key))
                        {
                            deviceMutex = new Mutex();
                            mutex.TryAdd(key, deviceMutex);
                        }
                        }
                        return true;
                    }
                   
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "AddClient key:{0}", key, exception.ToDataString());
                }
                return false;
            }
            catch (Exception exception)
            {
                // Only an exception thrown while logging in the inner catch reaches here; it is
                // logged with the locals and rethrown.
                AppLogger.DebugExceptionFormat(exception, key, portNumber, client, deviceMutex, ex);
                throw;
            }
        }

        /// <summary>
        /// Under the key's lock, returns true only for a non-null entry that reports Connected. A
        /// stale entry is removed so AddClient opens a new connection, while the Mutex stays
        /// registered for reuse. An error while reading the entry is logged as a warning and also
        /// gives false.
        /// </summary>
        private static bool CheckClientIsConnected(string key)
        {
            Exception ex = null;
            bool locked = false;

            try
            {
                try
                {
                    if (mutex.ContainsKey(key))
                    {
                        Lock(key);
                        locked = true;
                        if (smartcontrols.ContainsKey(key))
                        {
                            if (smartcontrols[key] != null && (bool)smartcontrols[key].Connected)
                            {
                                return true;
                            }
                            // The value is set to null before removal, so a reader that fetches
                            // the entry between the two steps gets null rather than the stale
                            // connection.
                            smartcontrols[key] = null;
                            smartcontrols.TryRemove(key, out _);
                            
                        }
                    }
                    return false;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.Warning, LogCategory.System, "CheckClient key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    // Unlock runs only when this call took the lock, so it never releases a
                    // mutex that this thread does not hold.
                    if (locked && mutex.ContainsKey(key)) Unlock(key);
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, ex);
                throw;
            }
        }

        /// <summary>
        /// Takes no lock, so the result can change right after it is returned.
        /// </summary>
        internal static bool IsConnected(string key)
        {
            try
            {
                if (_traceEnabled)
                {
                    AppLogger.DebugFormat("IsConnected StartTime key:{0}", key);
                }

                // The entry is looked up once, so an unknown key, or one that another thread is
                // removing, returns false without touching the COM object.
                return (smartcontrols.TryGetValue(key, out IKenwoConnection client) && client != null && (bool)client.Connected);
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key);
                throw;
            }
        }

        /// <summary>
        /// Returns false without logging when the key has no Mutex. If the Mutex exists but the
        /// connection was removed, it logs a fatal error and returns false. A true result can still
        /// carry a null variable list, because GetNetworkVariableList returns null for an empty
        /// list or on its own failure. If the variable read throws after the table read, the table
        /// stays assigned but the result is false.
        /// </summary>
        internal static bool ReadCurrentValues(string key, out WorkingTableSet table, out Dictionary<int, string> networkVariableList)
        {
            Exception ex = null;
            table = null;
            networkVariableList = null;
            bool locked = false;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("ReadCurrentValues StartTime key:{0}", key);
                    }

                    if (mutex.ContainsKey(key))
                    {
                        // locked is set only after Lock returns, so the finally block calls Unlock
                        // only after a successful Lock.
                        Lock(key);
                        locked = true;

                        if (smartcontrols.ContainsKey(key))
                        {
                            //read data
                            table = smartcontrols[key].ReadWorkingTable(0);
                            networkVariableList = GetNetworkVariableList(key, smartcontrols[key].NetworkVariablesList);
                            return true;
                        }

                        // The throw is caught just below, so the caller sees false and the message
                        // goes to the error log.
                        throw new Exception(string.Format("{0} is not opened!", key));
                    }
                    return false;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "SmartControlProxy.ReadCurrentValues key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    if (locked && mutex.ContainsKey(key)) Unlock(key);
                }
            }
            catch (Exception exception)
            {
                // An Unlock failure in the finally block also lands here and is rethrown, so
                // callers can get an exception instead of false.
                AppLogger.DebugExceptionFormat(exception, key, table, networkVariableList, ex);
                throw;
            }
        }

        /// <summary>
        /// Follows the same locking and result rules as ReadCurrentValues but reads only the
        /// working table.
        /// </summary>
        internal static bool ReadWorkingTable(string key, out WorkingTableSet table)
        {
            Exception ex = null;
            table = null;
            bool locked = false;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("ReadWorkingTable StartTime key:{0}", key);
                    }

                    if (mutex.ContainsKey(key))
                    {
                        Lock(key);
                        locked = true;

                        if (smartcontrols.ContainsKey(key))
                        {
                            //read data
                            table = smartcontrols[key].ReadWorkingTable(0);
                            return true;
                        }

                        throw new Exception(string.Format("{0} is not opened!", key));
                    }
                    return false;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "ReadWorkingTable key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    if (locked && mutex.ContainsKey(key)) Unlock(key);
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, table, ex);
                throw;
            }
        }

        /// <summary>
        /// Passes start and end to the connection unchanged. Locking and results follow the same
        /// rules as ReadWorkingTable.
        /// </summary>
        internal static bool ReadFlashRange(string key, DateTime start, DateTime end, out DataSet dataSet)
        {
            Exception ex = null;
            dataSet = null;
            bool locked = false;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("ReadFlashRange StartTime key:{0}", key);
                    }

                    if (mutex.ContainsKey(key))
                    {
                        Lock(key);
                        locked = true;
                        if (smartcontrols.ContainsKey(key))
                        {
                            dataSet = smartcontrols[key].ReadFlashRange(start, end, 0);
                            return true;
                        }
                        throw new Exception(string.Format("{0} is not opened!", key));
                    }
                    return false;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "ReadFlashRange key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    if (locked && mutex.ContainsKey(key)) Unlock(key);
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, start, end, dataSet, ex);
                throw;
            }
        }

        /// <summary>
        /// Returns true for a key that was never opened, and also after closing the connection and
        /// removing both entries. If Close throws, the entries stay registered, the lock is
        /// released in the finally block and the result is false, so the key can be closed again
        /// later.
        /// </summary>
        internal static bool CloseClient(string key)
        {
            Exception ex = null;
            bool locked = false;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("CloseClient StartTime key:{0}", key);
                    }

                    if (mutex.ContainsKey(key))
                    {
                        Lock(key);
                        locked = true;
                        if (smartcontrols.ContainsKey(key))
                        {
                            smartcontrols[key].Close();
                            smartcontrols[key] = null;
                            smartcontrols.TryRemove(key, out _);
                        }
                        if (mutex.ContainsKey(key))
                        {
                            // The mutex is removed while still held and then released and closed,
                            // so the finally block below, and a caller that was waiting for it,
                            // find no key and skip Unlock.
                            mutex.TryRemove(key, out Mutex removed);
                            removed.ReleaseMutex();
                            removed.Close();
                        }
                    }
                    return true;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.Warning, LogCategory.System, "CloseClient key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    if (locked && mutex.ContainsKey(key)) Unlock(key);
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, ex);
                throw;
            }
        }

        #endregion
        
        #region [ Private Methods ]

        /// <summary>
        /// Maps each variable to an id computed from its numeric value and keeps the first name
        /// seen for each id. A null or empty list, or any logged failure, gives null. For example,
        /// the values 10001, 10101 and 10150 give the ids 0, 1 and 1, so the third name is dropped.
        /// </summary>
        private static Dictionary<int, string> GetNetworkVariableList(string key, NetworkVariables vars)
        {
            Dictionary<int, string> networkVariableList = null;
            var count = -1;
            var variableId = -1;
            Exception ex = null;

            try
            {
                try
                {
                    if (vars != null && vars.Count > 0)
                    {
                        networkVariableList = new Dictionary<int, string>();

                        for (count = 0; count < vars.Count; count++)
                        {
                            // Integer division truncates toward zero, so every value from 9902 to
                            // 10100 gives 0, and each later run of 100 values gives the next id.
                            variableId = ((int)vars[count] - 10001) / 100;
                            if (!networkVariableList.ContainsKey(variableId))
                            {
                                networkVariableList[variableId] = vars.Item(count);
                            }
                        }

                        return networkVariableList;
                    }
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(key, LogLevel.FatalError, LogCategory.System, @"GetNetworkVariableList exception:{0}", exception.ToDataString());
                }
                return null;
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, vars, networkVariableList, count, variableId, ex);
                throw;
            }
        }

        #endregion
    }
}
