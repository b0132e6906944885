/*
 * Shares open serial ports across callers through two static dictionaries keyed by port name: one
 * holds the SerialPort and the other holds an object used as a per-port monitor lock.
 * AddSerialPort must register a port before ReadChannelValue can use it. A read holds its port's
 * monitor while it writes a command and polls for the reply. CloseSerialPort takes the same
 * monitor, so it waits for a read in progress before removing the port. Registration and removal
 * also lock the ports dictionary, and command text, reply markers and log messages come from
 * resource strings.
 */
using DraraLix.DataLayer.DataClasses;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;


namespace DraraLix.Service.Proxies
{
    sealed class EclProxy
    {
        public EclProxy() { }
        /// <summary>
        /// Keyed by the port name given to AddSerialPort. An entry is added only after the port has
        /// opened successfully.
        /// </summary>
        static readonly Dictionary<string, System.IO.Ports.SerialPort> ports = new Dictionary<string, System.IO.Ports.SerialPort>();
        /// <summary>
        /// Each Mutex here serves only as a monitor object for Monitor.Enter and Exit; its own wait
        /// methods are never called.
        /// </summary>
        static readonly Dictionary<string, System.Threading.Mutex> mutex = new Dictionary<string, System.Threading.Mutex>();
        /// <summary>
        /// Lock and Unlock throw when the key has no entry, so callers check mutex.ContainsKey
        /// first.
        /// </summary>
        static void Lock(string key)
        {
            if (mutex.ContainsKey(key))
            {
                System.Threading.Monitor.Enter(mutex[key]);
            }
            else throw new ApplicationException(String.Format("Failed to find thread mutex for port {0}", key));
        }
        static void Unlock(string key)
        {
            if (mutex.ContainsKey(key))
            {
                System.Threading.Monitor.Exit(mutex[key]);
            }
            else throw new ApplicationException(String.Format("Failed to find thread mutex for port {0}", key));
        }
        internal static bool AddSerialPort(string key, int speed, Parity parity, int bits, StopBits stopbits)
        {
            System.IO.Ports.SerialPort res = null;
            System.Threading.Mutex m = null;
            System.IO.Ports.SerialPort p = null;
            Exception exception;
            try 
            {
                lock (ports)
                {
                // Registering the same name again succeeds only with identical baud rate, parity,
                // data bits and stop bits. Any difference returns false and leaves the open port
                // as it is.
                if (ports.ContainsKey(key))
                {
                    if ((ports[key].BaudRate == speed) && (ports[key].Parity == parity) && (ports[key].DataBits == bits) && (ports[key].StopBits == stopbits))
                    { return true; }
                    else return false;
                }

                p = new System.IO.Ports.SerialPort(key, speed, parity, bits, stopbits);
                // Two-second timeouts bound blocking reads and writes on this port.
                p.ReadTimeout = 2000;
                p.WriteTimeout = 2000;
                res = p;
                // Open runs before either dictionary is updated, so a port that fails to open is
                // logged, returns false and leaves no entry behind.
                res.Open();
                ports.Add(key, res);
                m = new System.Threading.Mutex();
                mutex.Add(key, m);
                }
            }
            catch (Exception exc)
            {
                exception = exc;
                LogBase.Log("Proxies.AddSerialPort", LogLevel.FatalError, LogCategory.Communication, "Failed to open serial port " + key, exception.ToString());
                return false;
            }
            return true;
        }

        internal static string ReadChannelValue(string key, string summator, string channelName, string function)
        {
            // Starts as the error-character resource, but every failure path returns null instead
            // of this value.
            string data = Properties.Resources.SqlErrorChar;
            StringBuilder sb;
            int i;
            bool found;
            string[] words;
            string word;
            Exception exception;

            try
            {
                if (mutex.ContainsKey(key))
                {
                    // The monitor is held until the finally block, so two reads on the same port
                    // can't interleave their commands and replies.
                    Lock(key);
                    if (ports.ContainsKey(key))
                    {
                        #region Send request for data
                        string cmd = String.Format(ECLProxyResources.ECLProxyResources_001, summator, function + ECLProxyResources.ECLProxyResources_006, channelName) + ECLProxyResources.ECLProxyResources_004;
                        ports[key].WriteLine(cmd);
                        // After this first pause, polling allows up to 50 rounds, each reading
                        // whatever has arrived and then sleeping 10 ms, so a reply has roughly
                        // half a second plus read time before the attempt is given up.
                        System.Threading.Thread.Sleep(10);
                        sb = new StringBuilder();
                        i = 0;
                        found = false;
                        for (; i < 50 && !found; i++)
                        {
                            sb.Append(ports[key].ReadExisting());
                            // The buffer is parsed only once the reply marker has arrived. It is
                            // then split into non-empty lines, and each line is checked as a
                            // possible value line.
                            if (sb.ToString().Contains(ECLProxyResources.ECLProxyResources_002))
                            {
                                words = sb.ToString().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string line in words)
                                {
                                    word = line;
                                    if (word.Contains(ECLProxyResources.ECLProxyResources_003))
                                    {
                                        // A value line starts with the value marker and has more
                                        // than two characters. Its first and last characters are
                                        // dropped, so a six-character line yields its middle four.
                                        // If several lines match, the last one wins.
                                        if (word.StartsWith(ECLProxyResources.ECLProxyResources_003) && word.Length > 2)
                                        {
                                            data = word.Substring(1, word.Length - 2);
                                            found = true;
                                        }
                                    }
                                }
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        // No value line within the polling window is logged as a port error and
                        // returns null.
                        if (found == false) 
                        {
                            LogBase.Log(
                                "Proxies.AddSerialPort",
                                LogLevel.FatalError, 
                                LogCategory.Communication, 
                                String.Concat(ECLProxyResources.ECLProxyResources_015, key, ECLProxyResources.ECLProxyResources_008, summator, ECLProxyResources.ECLProxyResources_008, channelName),
                                Properties.Resources.CommPortError); 
                            return null; 
                        }
                        if (String.IsNullOrEmpty(Convert.ToString(data))) 
                        {
                            LogBase.Log(
                                "Proxies.AddSerialPort", 
                                LogLevel.FatalError, 
                                LogCategory.Communication, 
                                String.Concat(ECLProxyResources.ECLProxyResources_015, key, ECLProxyResources.ECLProxyResources_008, summator, ECLProxyResources.ECLProxyResources_008, channelName),
                                ECLProxyResources.ECLProxyResources_009); 
                            return null; 
                        }
                        return data;
                        #endregion
                    }
                    else throw new ApplicationException(String.Format("Failed to find serial port {0}", key));
                }
                else
                    LogBase.Log(
                        "Proxies.AddSerialPort", 
                        LogLevel.FatalError, 
                        LogCategory.Communication, 
                        ECLProxyResources.ECLProxyResources_015 + key, 
                        String.Format(ECLProxyResources.ECLProxyResources_005, key)); 
            }
            catch (Exception exc)
            {
                // Exceptions, including a missing port entry, are logged as warnings and fall
                // through to return null.
                exception = exc;
                LogBase.Log(
                   "Proxies.AddSerialPort", 
                   LogLevel.Warning,
                   LogCategory.Communication, 
                   String.Concat(ECLProxyResources.ECLProxyResources_015, key, ECLProxyResources.ECLProxyResources_008, summator, ECLProxyResources.ECLProxyResources_008, channelName),
                   exception.ToString());
            }
            finally
            {
                // The finally block releases the monitor on every path, including the returns
                // inside the try.
                if (mutex.ContainsKey(key))
                {
                    Unlock(key);
                }
            }
            return null;
        }
        internal static bool CloseSerialPort(string key)
        {
            Exception exception;
            try
            {
                if (mutex.ContainsKey(key))
                {
                    // The port's monitor is taken first so that a read in progress finishes before
                    // the port is torn down.
                    Lock(key);
                    lock (ports)
                    {
                    if (mutex.ContainsKey(key))
                    {
                        // The monitor is exited before the entry is removed. With the key gone,
                        // the finally block finds no entry and doesn't unlock a second time.
                        System.Threading.Monitor.Exit(mutex[key]);
                        mutex[key].Close();
                        mutex.Remove(key);
                    }
                    if (ports.ContainsKey(key))
                    {
                        ports[key].Close();
                        ports[key].Dispose();
                        ports.Remove(key);
                    }
                    }
                }
            }
            catch (Exception exc)
            {
                exception = exc;
                LogBase.Log(
                    "Proxies.AddSerialPort", 
                    LogLevel.Warning, 
                    LogCategory.Communication, 
                    ECLProxyResources.ECLProxyResources_016 + key,
                    exception.ToString());
                return false;
            }
            finally
            {
                // The key is still present here only when something failed before removal, and the
                // monitor taken above is then released.
                if (mutex.ContainsKey(key))
                {
                    Unlock(key);
                }
            }
            // An unregistered key is not an error: nothing is closed and true is returned.
            return true;
        }
    }
}
