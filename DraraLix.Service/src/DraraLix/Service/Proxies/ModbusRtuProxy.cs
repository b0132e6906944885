/*
 * Shares Modbus RTU serial connections across threads, one connection per serial port name.
 * AddSerialPort opens a port and registers three entries under that name: the open SerialPort, an
 * RTU master built on it, and a Mutex. Each read and write checks for the mutex, holds it for the
 * whole exchange, calls the master, and releases it in finally. Failures come back as a logged
 * null or false. CloseSerialPort takes the same mutex, disposes the master and port, and removes
 * all three entries, so AddSerialPort must run before any request for a key.
 */
using System;
using System.IO.Ports;
using SerialPort = System.IO.Ports.SerialPort;
using global::DraraLix.DataLayer.DataClasses;
using global::DraraLix.Service.Helpers;
using Modbus.Device;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;

namespace DraraLix.Service.Proxies
{
	internal sealed class ModbusRtuProxy
	{
		// Wrapper class to access the SerialPort and ModbusSerialMaster members.
		// The dictionaries are concurrent, because requests read them on their own threads while
		// AddSerialPort and CloseSerialPort add and remove entries.
		private static readonly ConcurrentDictionary<string, SerialPort> ports = new ConcurrentDictionary<string, SerialPort>();
		/// <summary>
		/// One Mutex per port name serializes the requests on that port. A System.Threading.Mutex
		/// is owned by the thread that acquired it, so each release happens in the same call that
		/// took it.
		/// </summary>
		private static readonly ConcurrentDictionary<string, Mutex> mutex = new ConcurrentDictionary<string, Mutex>();
		/// <summary>
		/// Each master is created over the port stored under the same key, and CloseSerialPort
		/// disposes it before that port is closed.
		/// </summary>
		private static readonly ConcurrentDictionary<string, ModbusSerialMaster> masters = new ConcurrentDictionary<string, ModbusSerialMaster>();

		/// <summary>
		/// Blocks until the calling thread owns the key's mutex. Throws KeyNotFoundException when
		/// no mutex is registered, and every caller catches this and reports it as a failed
		/// request.
		/// </summary>
		private static void Lock(string key)
		{
			if (mutex.ContainsKey(key))
			{
				mutex[key].WaitOne();
			}
			else
			{
				throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMutexLockKeyNotFoundError + key);
			}
		}
		/// <summary>
		/// Releases one hold of the key's mutex. ReleaseMutex throws if the calling thread does not
		/// own it, so callers only come here after their own Lock.
		/// </summary>
		private static void Unlock(string key)
		{
			if (mutex.ContainsKey(key))
			{
				mutex[key].ReleaseMutex();
			}
			else
			{
				throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMutexLockKeyNotFoundError + key);
			}
		}

		/// <summary>
		/// Returns true when the port is now open with exactly these settings. Returns false when
		/// the name is already open with different settings or when opening fails. The key is used
		/// as the serial port name.
		/// </summary>
		internal static bool AddSerialPort(string key, int speed, Parity parity, int bits, StopBits stopbits)
		{
			SerialPort port = null;
			ModbusSerialMaster master = null;
			Mutex m = null;
			SerialPort newPort = null;

			try
			{
				// The ports dictionary also serves as the monitor for AddSerialPort and
				// CloseSerialPort, so a name cannot be opened twice or closed partway through an
				// open.
				lock (ports)
				{
				if (ports.ContainsKey(key))
				{
					// An existing port is reused only if baud rate, parity, data bits and stop
					// bits all match. For example, asking for 19200 baud on a port already open at
					// 9600 returns false and leaves that port unchanged.
					if (ports[key].BaudRate == speed)
					{
						if (ports[key].Parity == parity)
						{
							if (ports[key].DataBits == bits)
							{
								if (ports[key].StopBits == stopbits)
								{
									return true;
								}
							}
						}
					}
					return false;
				}
				else
				{
					newPort = new SerialPort(key, speed, parity, bits, stopbits);
					newPort.WriteTimeout = Constants.ONE_SECOND;
					newPort.ReadTimeout = Constants.ONE_SECOND;
					port = newPort;
					// Open runs before any entry is added, so a port that fails to open leaves
					// nothing registered and the catch returns false.
					port.Open();
					ports.TryAdd(key, port);
					// The master gets its own one-second transport timeouts and two retries, which
					// govern how long a failed request takes.
					master = ModbusSerialMaster.CreateRtu(port);
					master.Transport.ReadTimeout = Constants.ONE_SECOND;
					master.Transport.WriteTimeout = Constants.ONE_SECOND;
					master.Transport.Retries = 2;
					masters.TryAdd(key, master);
					m = new Mutex(false);
					// The mutex is registered last. Requests look for the mutex first, so once a
					// request can find it, the port and master are already in place.
					mutex.TryAdd(key, m);
					return true;
				}
				}
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.Warning, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceAddSerialPortCaption + key, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
		}
		/// <summary>
		/// Reads numInputs coils from device addr, starting at start. Returns null without logging
		/// if the key was never added, and null with a warning log if the master is missing or the
		/// request fails or times out.
		/// </summary>
		internal static bool[] ReadCoils(string key, byte addr, ushort start, ushort numInputs)
		{
			bool[] results = null;
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						results = masters[key].ReadCoils(addr, start, numInputs);
						return results;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return null;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.Warning, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceReadCoilsCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return null;
			}
			finally
			{
				// This finally also runs when the ContainsKey check above was false, and it only
				// unlocks when this call took the key's mutex.
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Same locking and null results as ReadCoils, applied to input registers.
		/// </summary>
		internal static ushort[] ReadInputRegisters(string key, byte addr, ushort start, ushort numInputs)
		{
			ushort[] results = null;
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						results = masters[key].ReadInputRegisters(addr, start, numInputs);
						return results;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return null;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.Warning, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceReadInputRegistrersCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return null;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Reads one bit, numbered from 1, of a holding register value. Bit numbers up to 16 read
		/// ModbusRegistryRegisterLength registers, and higher numbers read twice that many, so the
		/// bit can lie in a second register.
		/// </summary>
		internal static bool[] ReadHoldingRegisterBit(string key, byte addr, ushort start, int bitNumber, ByteOrder byteOrder)
		{
			ushort numInputs;
			ushort[] readHoldingRegisters;
			System.Collections.BitArray bits;
			bool[] result;
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;
					numInputs = bitNumber < 17 ? (ushort)GlobalConstants.ModbusRegistryRegisterLength : (ushort)(GlobalConstants.ModbusRegistryRegisterLength * 2);

					if (masters.ContainsKey(key))
					{
						readHoldingRegisters = masters[key].ReadHoldingRegisters(addr, start, numInputs);
						if (readHoldingRegisters == null || readHoldingRegisters.Length == 0)
						{
							return null;
						}
						// ReverseRegisterByte turns the registers into bytes in the requested byte
						// order. BitArray then numbers bits from the least significant bit of the
						// first byte, so bitNumber 1 maps to bits[0].
						bits = new System.Collections.BitArray(HelperMethods.ReverseRegisterByte(readHoldingRegisters, byteOrder));
						// The returned array has bitNumber elements, but only the first carries
						// the read bit. For bitNumber 5 it has five entries, with result[0] =
						// bits[4] and the other four left false.
						result = new bool[bitNumber];
						// A bitNumber of 0 or below, or one beyond the bits read, throws here, so
						// the catch logs it and returns null.
						result[0] = bits[bitNumber - 1];
						return result;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return null;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.Warning, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceReadHoldingRegisterBitCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return null;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// A plain holding register read with the same locking and null results as ReadCoils. The
		/// bit write methods call it while already holding the key's mutex.
		/// </summary>
		internal static ushort[] ReadHoldingRegisters(string key, byte addr, ushort start, ushort numInputs)
		{
			ushort[] results = null;
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						results = masters[key].ReadHoldingRegisters(addr, start, numInputs);
						return results;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return null;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.Warning, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceReadHoldingRegistersCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return null;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Sets one bit, numbered from 1, in a holding register by read, modify, write. Returns
		/// false when the key is unknown or the read yields nothing. Returns false with a fatal log
		/// on any error, including a bit number outside the bits read.
		/// </summary>
		internal static bool WriteSingleHoldingRegisterBit(string key, byte addr, ushort register, int bit, bool bitValue, ByteOrder byteOrder)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					// locked records whether this call actually took the mutex, so the finally
					// never releases a mutex this call did not acquire.
					locked = true;
					// The read runs while this call holds the key's mutex. ReadHoldingRegisters
					// takes the same mutex again (its owner may) and releases only that hold, so
					// the read and the write are one lock period and no other write comes between.
					ushort[] data = ReadHoldingRegisters(key, addr, register, GlobalConstants.ModbusRegistryRegisterLength);

					// A null or empty read leaves the current register value unknown, so nothing
					// is written and the other bits are not overwritten.
					if (data == null || data.Length == 0)
					{
						return false;
					}

					if (masters.ContainsKey(key))
					{
						System.Collections.BitArray bits = new System.Collections.BitArray(HelperMethods.ReverseRegisterByte(data, byteOrder));
						// Every other bit keeps the value just read, so only the requested bit
						// changes on the device.
						bits[bit - 1] = bitValue;
						// The byte buffer is sized for exactly the registers that were read, so
						// CopyTo fills it from the bit array.
						byte[] intBytes = new byte[GlobalConstants.ModbusRegistryRegisterLength * GlobalConstants.ModbusRegistryByteLength];
						bits.CopyTo(intBytes, 0);
						// Only the first register of the rebuilt value is sent, as a single
						// register write.
						masters[key].WriteSingleRegister(addr, register, HelperMethods.ReverseBytes(intBytes, byteOrder)[0]);
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteSingleHoldingRegisterBitCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Same read, modify, write as WriteSingleHoldingRegisterBit, but writes back every
		/// register that was read in one multiple register request. Its failures are logged under
		/// the single bit caption.
		/// </summary>
		internal static bool WriteMultipleHoldingRegisterBit(string key, byte addr, ushort register, int bit, bool bitValue, ByteOrder byteOrder)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;
					ushort[] data = ReadHoldingRegisters(key, addr, register, GlobalConstants.ModbusRegistryRegisterLength);

					if (data == null || data.Length == 0)
					{
						return false;
					}

					if (masters.ContainsKey(key))
					{
						System.Collections.BitArray bits = new System.Collections.BitArray(HelperMethods.ReverseRegisterByte(data, byteOrder));
						bits[bit - 1] = bitValue;

						byte[] intBytes = new byte[GlobalConstants.ModbusRegistryRegisterLength * GlobalConstants.ModbusRegistryByteLength];
						bits.CopyTo(intBytes, 0);

						masters[key].WriteMultipleRegisters(addr, register, HelperMethods.ReverseBytes(intBytes, byteOrder));
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteSingleHoldingRegisterBitCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Converts the 16-bit value to register form in the requested byte order and writes the
		/// first resulting register.
		/// </summary>
		internal static bool WriteSingleHoldingRegister(string key, byte addr, ushort register, short value, ByteOrder byteOrder)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						ushort[] data = HelperMethods.ReverseBytes(value, byteOrder);
						masters[key].WriteSingleRegister(addr, register, data[0]);
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteSingleHoldingRegisterCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// A float spans 32 bits, more than one 16-bit Modbus register, so the converted registers
		/// are sent in one multiple register write.
		/// </summary>
		internal static bool WriteMultipleHoldingRegisters(string key, byte addr, ushort register, float value, ByteOrder byteOrder)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						ushort[] data = HelperMethods.ReverseBytes(value, byteOrder);
						masters[key].WriteMultipleRegisters(addr, register, data);
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteMultipleHoldingRegistersCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// In this short overload, the registers from ReverseBytes are sent with a multiple
		/// register write rather than a single register write.
		/// </summary>
		internal static bool WriteMultipleHoldingRegisters(string key, byte addr, ushort register, short value, ByteOrder byteOrder)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						ushort[] data = HelperMethods.ReverseBytes(value, byteOrder);
						masters[key].WriteMultipleRegisters(addr, register, data);
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteMultipleHoldingRegistersCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Writes one coil on device addr. Returns false without logging for an unknown key, and
		/// false with a fatal log on failure.
		/// </summary>
		internal static bool WriteSingleCoil(string key, byte addr, ushort register, bool value)
		{
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					Lock(key);
					locked = true;

					if (masters.ContainsKey(key))
					{
						masters[key].WriteSingleCoil(addr, register, value);
						return true;
					}
					throw new KeyNotFoundException(GlobalTexts.ModbusSerialProxyMasterKeyNotFound + key);
				}
				return false;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceWriteSingleCoilCaption + key + GlobalTexts.ModbusSerialProxyModbusAddress + addr, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
		/// <summary>
		/// Returns true both when the key was closed and when it was never added, and false only
		/// when something throws during the close.
		/// </summary>
		internal static bool CloseSerialPort(string key)
		{
			Mutex m = null;
			bool locked = false;
			try
			{
				if (mutex.ContainsKey(key))
				{
					// While this call holds the key's mutex, no request on this port can be
					// mid-exchange as the master and port are disposed.
					Lock(key);
					locked = true;
					lock (ports)
					{
					if (masters.ContainsKey(key))
					{
						masters[key].Dispose();
						masters.TryRemove(key, out _);
					}
					if (ports.ContainsKey(key))
					{
						ports[key].Close();
						ports[key].Dispose();
						ports.TryRemove(key, out _);
					}
					// The mutex is removed from the dictionary before it is released and disposed,
					// so the finally below finds no entry and does not release it a second time.
					if (mutex.ContainsKey(key))
					{
						m = mutex[key];
						mutex.TryRemove(key, out _);

						m.ReleaseMutex();
						m.Dispose();
					}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				LogClient.LogError(GlobalTexts.ModbusSerialProxyLogType, LogLevel.FatalError, LogCategory.Communication, GlobalTexts.ModbusSerialProxyServiceCloseSerialPortCaption + key, ExceptionHelper.GetAllExceptionDetails(ex));
				return false;
			}
			finally
			{
				if (locked && mutex.ContainsKey(key))
				{
					Unlock(key);
				}
			}
		}
	}
}
