/*
 * Reads device data over HTTP from a portal and deserializes the JSON replies with Json.NET.
 * ReadDeviceId looks the key up in the portal's device list to get its id. ReadCurrentValues and
 * ReadMemoryValues register a Mutex for the key, wrap the request in WebClientProxy.AddDevice and
 * ReleaseDevice, and fetch realtime or stored data. Each method logs failures and returns false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.DataClasses;
using Newtonsoft.Json;

namespace DraraLix.Service.Proxies
{
    #region [ Using ]

    

    #endregion

    /// <summary>
    /// SmartLoggerProxy sınıfı, cihazların SmartLogger'la iletişimini sağlamak için eklendi
    /// </summary>
    internal sealed class SmartLoggerProxy
    {
        /// <summary>
        /// Set only by the instance constructor, so the static methods write start-time lines only
        /// after an instance has been created in the process.
        /// </summary>
        private static bool _traceEnabled;

        
        #region [ Constructors ]

        /// <summary>
        /// Each construction rereads the machine-level variable, but this can only switch tracing
        /// on; it never turns it back off.
        /// </summary>
        public SmartLoggerProxy()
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

        #endregion

        #region [ Private Methods ]

        /// <summary>
        /// One Mutex per device key, shared by all callers; adds to the dictionary are made while
        /// holding a lock on it, and it is concurrent because the finally blocks read it without one.
        /// </summary>
        static readonly ConcurrentDictionary<string, Mutex> mutex = new ConcurrentDictionary<string, Mutex>();

        /// <summary>
        /// Throws for a key not yet registered by ReadCurrentValues or ReadMemoryValues. Failures
        /// are logged and rethrown.
        /// </summary>
        private static void Lock(string key)
        {
            try
            {
                if (mutex.ContainsKey(key))
                    mutex[key].WaitOne();
                else
                    throw new Exception("Mutex'te key bulunmuyor. " + key);
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key);
                throw;
            }
        }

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
        /// Returns true with the id of the entry whose value equals key. deviceId stays empty when
        /// no entry matches, which returns false without logging, or when the request or parsing
        /// fails, which returns false after logging.
        /// </summary>
        internal static bool ReadDeviceId(string key, string url, string port, out string deviceId)
        {
            string result = null;
            SmartLoggerDeviceList deviceList = null;
            SmartLoggerDeviceListItem item = null;
            Exception ex = null;
            deviceId = "";
            try
            {
                try
                {
                    result = WebClientProxy.GetDataWithWebClient("http://" + url + ":" + port + "/Portal/GetDeviceList");
                    deviceList = JsonConvert.DeserializeObject<SmartLoggerDeviceList>(result);
                    // FirstOrDefault takes the first match, so duplicate ids resolve to the
                    // earlier list entry; an entry with a null value throws here and ends up
                    // in the false path.
                    item = deviceList.values.FirstOrDefault(d => d.value.Equals(key));
                    if (item != null)
                    {
                        deviceId = item.id;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "ReadDeviceId key:{0}", key, exception.ToDataString());
                    return false;
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, url, port, deviceId, result, deviceList, item, ex);
                throw;
            }
        }

        /// <summary>
        /// Registers the key's Mutex on first use, marks the device through WebClientProxy, then
        /// requests the realtime data. True means the JSON parsed; deviceData is null if the reply
        /// is the JSON literal null.
        /// </summary>
        internal static bool ReadCurrentValues(string key, string url, string port, out SmartLoggerDeviceData deviceData)
        {
            string result = null;
            Exception ex = null;
            deviceData = null;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                         AppLogger.DebugFormat("ReadCurrentValues StartTime key:{0}", key);
                    }
                    
                    // Locking the dictionary makes the check and add one step, so concurrent first
                    // calls for a key create only one Mutex.
                    lock (mutex)
                    {
                        if(!mutex.ContainsKey(key)) mutex.TryAdd(key, new Mutex());
                    }
                    
                    WebClientProxy.AddDevice(key);

                    result = WebClientProxy.GetDataWithWebClient("http://" + url + ":" + port + "/Portal/GetDeviceRealtime/" + key);
                    deviceData = JsonConvert.DeserializeObject<SmartLoggerDeviceData>(result);
                    return true;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "SmartLoggerProxy.ReadCurrentValues key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    // The Mutex entry exists once the registration above has run, so ReleaseDevice
                    // runs on both success and failure, including a failure inside AddDevice
                    // itself.
                    if(mutex.ContainsKey(key)) WebClientProxy.ReleaseDevice(key);
                }
            }
            catch (Exception exception)
            {
                // Only exceptions from the inner catch's logging or from ReleaseDevice reach here;
                // they are logged with the locals and rethrown.
                AppLogger.DebugExceptionFormat(exception, key, url, port, deviceData, result, ex);
                throw;
            }
        }

        /// <summary>
        /// Works like ReadCurrentValues but asks the download endpoint for data between startDate
        /// and endDate.
        /// </summary>
        internal static bool ReadMemoryValues(string key, string url, string port, DateTime startDate, DateTime endDate, out SmartLoggerDeviceData deviceData)
        {
            string result = null;
            Exception ex = null;
            deviceData = null;
            try
            {
                try
                {
                    if (_traceEnabled)
                    {
                        AppLogger.DebugFormat("ReadMemoryValues StartTime key:{0}", key);
                    }

                    lock (mutex)
                    {
                        if(!mutex.ContainsKey(key)) mutex.TryAdd(key, new Mutex());
                    }

                    WebClientProxy.AddDevice(key);

                    // With yyyy_M_d_H_mm_ss, month, day and hour have no leading zero while
                    // minutes and seconds always have two digits, so a time of 7:05:09 ends its
                    // part as 7_05_09.
                    result = WebClientProxy.GetDataWithWebClient(string.Format(@"http://{0}:{1}/Portal/Download/{2}:slk:25:{3:yyyy_M_d_H_mm_ss}:{4:yyyy_M_d_H_mm_ss}", url, port, key, startDate, endDate));
                    deviceData = JsonConvert.DeserializeObject<SmartLoggerDeviceData>(result);
                    return true;
                }
                catch (Exception exception)
                {
                    ex = exception;
                    AppLogger.LogFormat(Constants.ErrorLog, LogLevel.FatalError, LogCategory.System, "SmartLoggerProxy.ReadMemoryValues key:{0}", key, exception.ToDataString());
                    return false;
                }
                finally
                {
                    if(mutex.ContainsKey(key)) WebClientProxy.ReleaseDevice(key);
                }
            }
            catch (Exception exception)
            {
                AppLogger.DebugExceptionFormat(exception, key, url, port, startDate, endDate, deviceData, result, ex);
                throw;
            }
        }

        #endregion
    }
}
