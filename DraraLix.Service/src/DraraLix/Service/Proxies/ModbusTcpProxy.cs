/*
 * Keeps one Modbus TCP connection for each device host and port, and sends coil and register reads
 * and writes through it. AddClient connects a TcpClient, wraps it in a ModbusIpMaster and creates
 * a Mutex for it. It stores all three in static dictionaries under the key host|port, and the
 * other internal methods build that same key to find them. Each read or write checks that the
 * mutex entry exists, waits on it, runs one Modbus request on the stored master and releases the
 * mutex in finally, so requests to one device run one at a time while different devices run in
 * parallel. Failures are logged through Repository and returned as null for reads or false for
 * writes instead of being thrown, and CloseClient disposes the master, closes the client and
 * removes the mutex, in that order.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using Modbus.Device;
using DraraLix.DataLayer.DataClasses;

#endregion

namespace DraraLix.Service.Proxies
{
    /// <summary>
    /// All state is static, so every caller in the process shares the same connections. The request
    /// methods test the mutex entry first, and AddClient stores it last, after the client and
    /// master, so seeing the mutex means the other two were stored before it.
    /// </summary>
    internal sealed class ModbusTcpProxy
    {
        // The dictionaries are concurrent, because reads and writes look them up on their own
        // threads while AddClient and CloseClient add and remove entries.
        private static readonly ConcurrentDictionary<string, TcpClient> clients = new ConcurrentDictionary<string, TcpClient>();
        /// <summary>
        /// One Mutex per connection key makes the Modbus requests to that device run one at a time.
        /// A Mutex belongs to the thread that waited on it, that thread may wait on it again, and
        /// it must be released on that same thread, so every caller takes and releases it within
        /// one synchronous call.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Mutex> mutex = new ConcurrentDictionary<string, Mutex>();
        /// <summary>
        /// Each master wraps the TcpClient stored under the same key; AddClient creates it from
        /// that client, and CloseClient disposes it before the client is closed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ModbusIpMaster> masters = new ConcurrentDictionary<string, ModbusIpMaster>();
        /// <summary>
        /// Makes whole AddClient calls run one at a time, so two threads asking for the same host
        /// and port cannot both pass the already-created check and each open a connection.
        /// </summary>
        private static Mutex _addClientLock = new Mutex();

        /// <summary>
        /// Blocks until the calling thread owns the connection's mutex. A missing entry becomes
        /// InvalidOperationException; every caller checks the entry first, so this fires only if
        /// the entry disappears between that check and this one. The catch only rethrows, so the
        /// exception reaches the caller unchanged.
        /// </summary>
        private static void Lock(string key)
        {
            try
            {
                if (mutex.ContainsKey(key))
                    mutex[key].WaitOne();
                else throw new InvalidOperationException(string.Format("Mutex for slave device {0} not found", key));
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Releases one hold on the connection's mutex and does nothing when the entry is gone.
        /// ReleaseMutex throws if the calling thread does not own the mutex, which is why every
        /// caller tracks whether it locked before it calls here.
        /// </summary>
        private static void Unlock(string key)
        {
            try
            {
                if (mutex.ContainsKey(key))
                    mutex[key].ReleaseMutex();
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the connection to host key at portNumber and registers its client, master and
        /// mutex. Returns true when the connection already exists or was just created, and false
        /// when connecting or creating fails, after logging the failure at FatalError. Only the
        /// clients dictionary decides whether the entry already exists.
        /// </summary>
        internal static bool AddClient(string key, int portNumber)
        {
            TcpClient client = null;
            ModbusIpMaster master = null;
            Mutex mut = null;
            Exception ex = null;
            try
            {
                // Taken before the existence check, so the check and the adds act as one step
                // against other AddClient calls; finally releases it on every exit, including the
                // early returns.
                _addClientLock.WaitOne();

                if (clients.ContainsKey(key + "|" + portNumber))
                {
                    // Returns true without testing whether the existing connection is still alive;
                    // IsConnected is the method that looks at that.
                    new Repository().AddLog("ModbusTcpProxy", LogLevel.Debug, LogCategory.Communication,
                        string.Format("Client for device {0}", key),
                        "Client for device already created");
                    return true;
                }

                client = new TcpClient();
                // Connect blocks until the connection is made or throws. On a throw nothing has
                // been added to any dictionary yet, so a failed connect leaves no entry behind and
                // a later call can try again.
                client.Connect(key, portNumber);

                new Repository().AddLog("ModbusTcpProxy", LogLevel.Debug, LogCategory.Communication,
                    string.Format("Client for device {0}", key), "Client created");
                // Entries are added only inside this lock, so the key found absent above is still
                // absent here.
                clients.TryAdd(key + "|" + portNumber, client);
                master = ModbusIpMaster.CreateIp(client);
                masters.TryAdd(key + "|" + portNumber, master);
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Debug, LogCategory.Communication,
                    string.Format("Client for device {0}", key), "Master created");
                // The mutex is stored last, so the read and write methods, which test for it
                // first, ignore this connection until the client and master are both in place.
                mut = new Mutex();
                mutex.TryAdd(key + "|" + portNumber, mut);
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Debug, LogCategory.Communication,
                    string.Format("Client for device {0}", key), "Mutex created");
                return true;
            }
            catch (Exception e)
            {
                ex = e;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                    string.Format("Client for device {0}", key), e.Format());
                return false;
            }
            finally
            {
                _addClientLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns true only when all three entries exist and the TcpClient reports itself
        /// connected. TcpClient.Connected reflects the socket as of its last send or receive, so a
        /// peer that dropped silently can still read as connected until the next request fails.
        /// This method takes no lock.
        /// </summary>
        internal static bool IsConnected(string key, int portNumber)
        {
            try
            {
                // The mutex entry is tested first, as in the request methods, so this returns
                // false until AddClient has stored all three entries.
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    if (clients.TryGetValue(key + "|" + portNumber, out TcpClient client))
                    {
                        if (client.Connected)
                            return masters.ContainsKey(key + "|" + portNumber);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// Reads numInputs coils from unit addr, starting at start, with Modbus function 1. Returns
        /// null without logging when the key has no mutex entry, and null after a FatalError log
        /// when the master is missing or the request throws; the caller gets the same null in both
        /// cases.
        /// </summary>
        internal static bool[] ReadCoils(string key, int portNumber, byte addr, ushort start,
            ushort numInputs)
        {
            bool[] response = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                // The mutex entry gates the whole request: without it the key was never added or
                // has been closed.
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    // Set only after Lock returns, so if Lock throws, finally does not release a
                    // mutex this thread never got.
                    locked = true;

                    // The master is checked again under the lock. CloseClient removes it while
                    // holding this same mutex, so once this thread owns the mutex the master
                    // cannot be removed until the thread releases it.
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        response = masters[key + "|" + portNumber].ReadCoils(addr, start, numInputs);
                        return response;
                    }
                    else
                    {
                        // The missing master is thrown rather than returned, so the catch below
                        // logs it with the device info the same way as a failed request.
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
                else return null;
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                    $"Exception at ReadCoils for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
                return null;
            }
            finally
            {
                // Unlock only when this call took the lock and the mutex entry still exists. An
                // entry added by another thread after the check above was never locked here.
                if(locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
        }

        /// <summary>
        /// Same locking and failure handling as ReadCoils, using Modbus function 4 to read
        /// numInputs input registers from unit addr, starting at start.
        /// </summary>
        internal static ushort[] ReadInputRegisters(string key, int portNumber, byte addr, ushort start,
            ushort numInputs)
        {
            ushort[] response = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        response = masters[key + "|" + portNumber].ReadInputRegisters(addr, start, numInputs);
                        return response;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
                else return null;
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                    $"Exception at ReadInputRegisters for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
                return null;
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
        }

        /// <summary>
        /// Reads one bit from holding registers with function 3 and returns it as the first element
        /// of a bool array whose length is bitNumber; the other elements stay false. bitNumber is
        /// 1-based, and the words read pass through RevertWord for the byte order before the bit is
        /// picked.
        /// </summary>
        internal static bool[] ReadHoldingRegisterBit(string key, int portNumber, byte addr, ushort start,
            int bitNumber, ByteOrder byteOrder)
        {
            ushort numRegisters = 0;
            ushort[] response = null;
            BitArray bits = null;
            bool[] outputBits = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    // Bits 1 to 16 fit in one 16-bit register, and from 17 on a second register is
                    // read. For example, bitNumber 5 reads one register and takes bits[4], while
                    // bitNumber 20 reads two and takes bits[19].
                    numRegisters = (bitNumber < 17) ? (ushort) 1 : (ushort) 2;
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        response = masters[key + "|" + portNumber].ReadHoldingRegisters(addr, start, numRegisters);
                        // An empty read returns null before any indexing; finally still releases
                        // the lock.
                        if (response == null || response.Length == 0) return null;
                        // BitArray numbers its bits from the lowest bit of the first element it is
                        // given, so the register bit that bitNumber selects depends on the order
                        // RevertWord produces.
                        bits = new BitArray(response.RevertWord(byteOrder));
                        outputBits = new bool[bitNumber];
                        // A bitNumber of 0, or one past the bits that were read, makes this
                        // indexing throw; the catch logs it and the method returns null.
                        outputBits[0] = bits[bitNumber - 1];
                        return outputBits;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
                else return null;
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError,
                    LogCategory.Communication,
                    $"Exception at ReadHoldingRegisterBit for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
                return null;
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
        }

        /// <summary>
        /// Reads numInputs holding registers with function 3 under the connection's mutex. A
        /// failure is logged and returned as null, which the two bit writers turn into false
        /// without writing.
        /// </summary>
        internal static ushort[] ReadHoldingRegisters(string key, int portNumber, byte addr,
            ushort start, ushort numInputs)
        {
            ushort[] response = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        // The words are returned as the device sent them; ReadHoldingRegisterBit
                        // and the bit writers apply the byte order themselves.
                        response = masters[key + "|" + portNumber].ReadHoldingRegisters(addr, start, numInputs);
                        return response;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
                else return null;
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                    $"Exception at ReadHoldingRegisters for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
                return null;
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
        }

        /// <summary>
        /// Sets one bit of a holding register with a read-modify-write. It reads the current word,
        /// changes the 1-based bit, and writes the word back with function code 6. The mutex is
        /// taken before the read and held through the write; ReadHoldingRegisters takes it again
        /// (its owner may) and releases only that hold, so no other write comes between them.
        /// </summary>
        internal static bool WriteSingleHoldingRegisterBit(string key, int portNumber, byte addr,
            ushort register, int bit, bool bitValue, ByteOrder byteOrder)
        {
            ushort[] val = null;
            BitArray bits = null;
            byte[] outBytes = null;
            Exception ex = null;
            // Unlock runs only when this method took the mutex. Otherwise it would release a
            // mutex this thread does not hold, and ReleaseMutex throws in that case.
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    val = ReadHoldingRegisters(key, portNumber, addr, register, 1);
                    // A null or empty read means the device was not reachable, so nothing is
                    // written.
                    if (val == null || val.Length == 0) return false;

                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        bits = new BitArray(val.RevertWord(byteOrder));
                        // bit is 1-based, so bit 1 sets bits[0], the lowest bit of the first byte
                        // RevertWord produced. A bit of 0, or one beyond the bits read, throws
                        // here; the throw is logged as a warning and the method returns false
                        // without writing.
                        bits[bit - 1] = bitValue;
                        outBytes = new byte[2];
                        bits.CopyTo(outBytes, 0);
                        // RevertBytes turns the two bytes back into register words for the byte
                        // order, and only the first word is sent.
                        masters[key + "|" + portNumber].WriteSingleRegister(addr, register, outBytes.RevertBytes(byteOrder)[0]);
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteSingleHoldingRegisterBit for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            // Reached when the key has no mutex entry or after an exception was logged; both cases
            // give false.
            return false;
        }

        /// <summary>
        /// Same read-modify-write as WriteSingleHoldingRegisterBit, but the changed word is sent
        /// with function 16 (write multiple registers) starting at register, passing every word
        /// RevertBytes returns.
        /// </summary>
        internal static bool WriteMultipleHoldingRegisterBit(string key, int portNumber, byte addr,
            ushort register, int bit, bool bitValue, ByteOrder byteOrder)
        {
            ushort[] val = null;
            BitArray bits = null;
            byte[] outBytes = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    val = ReadHoldingRegisters(key, portNumber, addr, register, 1);
                    // As in the single-register version, a failed read skips the write and returns
                    // false, and finally still releases the outer hold.
                    if (val == null || val.Length == 0) return false;

                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        bits = new BitArray(val.RevertWord(byteOrder));
                        bits[bit - 1] = bitValue;
                        outBytes = new byte[2];
                        bits.CopyTo(outBytes, 0);
                        masters[key + "|" + portNumber].WriteMultipleRegisters(addr, register, outBytes.RevertBytes(byteOrder));
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteSingleHoldingRegisterBit for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            return false;
        }


        /// <summary>
        /// Writes a 16-bit signed value to one holding register with function 6 after applying the
        /// byte order. Returns true once the master call returns, and false when the key has no
        /// mutex entry or any step throws; a throw is logged as a warning, not rethrown.
        /// </summary>
        internal static bool WriteSingleHoldingRegister(string key, int portNumber, byte addr, ushort register,
            short value, ByteOrder byteOrder)
        {
            ushort[] payload = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;

                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        // Only the first word of the converted value is written; any further words
                        // from RevertBytes are dropped.
                        payload = value.RevertBytes(byteOrder);
                        masters[key + "|" + portNumber].WriteSingleRegister(addr, register, payload[0]);
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteSingleHoldingRegister for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            return false;
        }

        /// <summary>
        /// Writes the short with function 16 instead of 6, sending every word that the byte-order
        /// conversion returns, starting at register. Locking, logging and return values match
        /// WriteSingleHoldingRegister.
        /// </summary>
        internal static bool WriteMultipleHoldingRegisters(string key, int portNumber, byte addr,
            ushort register, short value, ByteOrder byteOrder)
        {
            ushort[] payload = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;

                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        payload = value.RevertBytes(byteOrder);
                        masters[key + "|" + portNumber].WriteMultipleRegisters(addr, register, payload);
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteMultipleHoldingRegisters for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            return false;
        }

        /// <summary>
        /// Float version of the function 16 write: RevertBytes converts the float into register
        /// words for the byte order, and all of them go out in one request from register onward, so
        /// the device receives the value as one block.
        /// </summary>
        internal static bool WriteMultipleHoldingRegisters(string key, int portNumber, byte addr,
            ushort register, float value, ByteOrder byteOrder)
        {
            ushort[] payload = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    Lock(key + "|" + portNumber);
                    locked = true;
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        payload = value.RevertBytes(byteOrder);
                        masters[key + "|" + portNumber].WriteMultipleRegisters(addr, register, payload);
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteMultipleHoldingRegisters for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            return false;
        }

        /// <summary>
        /// Sets one coil on unit addr with function 5, using the register parameter as the coil
        /// address. Locking, return values and warning-level logging match the register writes.
        /// </summary>
        internal static bool WriteSingleCoil(string key, int portNumber, byte addr, ushort register, bool value)
        {
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {

                    Lock(key + "|" + portNumber);
                    locked = true;
                    if (masters.ContainsKey(key + "|" + portNumber))
                    {
                        masters[key + "|" + portNumber].WriteSingleCoil(addr, register, value);
                        return true;
                    }
                    else
                    {
                        string exMsg = MessageProvider.MasterNotCreated();
                        string devInfo = $"{key}|{portNumber}|{addr}";
                        throw new InvalidOperationException(
                            MessageProvider.MasterNotFound(exMsg, devInfo));
                    }
                }
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.Warning,
                    LogCategory.Communication,
                    $"Exception at WriteSingleCoil for slave device: {key}|{portNumber}|{addr}",
                    ex.Format());
            }
            finally
            {
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
            return false;
        }

        /// <summary>
        /// Disposes the master, closes the TcpClient and removes all three entries for the key
        /// while holding its mutex. Each of the three steps has its own try, so a failure in one is
        /// logged and the others still run. Returns true also when the key was never added or is
        /// already closed; it returns false only when the outer locking step throws.
        /// </summary>
        internal static bool CloseClient(string key, int portNumber)
        {
            Exception ex1 = null, ex2 = null, ex3 = null;
            Mutex mut = null;
            Exception ex = null;
            bool locked = false;
            try
            {
                if (mutex.ContainsKey(key + "|" + portNumber))
                {
                    // Waiting here lets a request already running on this connection finish before
                    // its master and client are taken away.
                    Lock(key + "|" + portNumber);
                    locked = true;

                    try
                    {
                        if (masters.ContainsKey(key + "|" + portNumber))
                        {
                            // The master is disposed before its TcpClient is closed, and each
                            // entry is removed only after its object has been shut down.
                            masters[key + "|" + portNumber].Dispose();
                            masters.TryRemove(key + "|" + portNumber, out _);
                        }
                    }
                    catch (Exception exc)
                    {
                        ex1 = exc;
                        new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                            $"Exception closing master for slave device {key}|{portNumber}",
                            ex1.Format());
                    }
                    try
                    {
                        if (clients.ContainsKey(key + "|" + portNumber))
                        {
                            clients[key + "|" + portNumber].Close();
                            clients.TryRemove(key + "|" + portNumber, out _);
                        }
                    }
                    catch (Exception exc)
                    {
                        ex2 = exc;
                        new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                            $"Exception closing client for slave device {key}|{portNumber}",
                            ex2.Format());
                    }
                    try
                    {
                        // The entry is removed before the mutex is released, so a request that
                        // tests the dictionary after this point finds no entry and returns early
                        // instead of waiting on a disposed mutex.
                        if (mutex.ContainsKey(key + "|" + portNumber))
                        {
                            mut = mutex[key + "|" + portNumber];
                            mutex.TryRemove(key + "|" + portNumber, out _);
                            // Releases the one hold taken by Lock above. The entry is already gone
                            // by then, so the ContainsKey test in finally is false and Unlock does
                            // not run a second time.
                            mut.ReleaseMutex();
                            mut.Dispose();
                        }
                    }
                    catch (Exception exc)
                    {
                        ex3 = exc;
                        new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                            $"Exception closing mutex for slave device {key}|{portNumber}",
                            ex3.Format());
                    }
                }
                // Also reached when the key had no mutex entry, in which case nothing was closed.
                return true;
            }
            catch (Exception exc)
            {
                ex = exc;
                new Repository().AddLog("ModbusTcpProxy", LogLevel.FatalError, LogCategory.Communication,
                    $"Stopping the communication with slave device {key}|{portNumber}",
                    ex.Format());
                return false;
            }
            finally
            {
                // After a normal close the mutex entry is gone, so this releases only when the
                // mutex step kept the entry, for example when it threw before TryRemove.
                if (locked && mutex.ContainsKey(key + "|" + portNumber))
                    Unlock(key + "|" + portNumber);
            }
        }
    }
}
