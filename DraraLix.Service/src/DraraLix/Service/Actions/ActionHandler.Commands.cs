using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Actions
{
    internal sealed partial class ActionHandler
    {
        /// <summary>Asks the action thread to end; with kill, aborts it when it does not.</summary>
        public void Stop(bool kill)
        {
            End = true;
            if (kill)
                KillThread();
        }

        /// <summary>A wait line pauses the action for its Timeout in milliseconds.</summary>
        private void WaitFor(ActionLine line)
        {
            if (line.Timeout > 0)
                Thread.Sleep(line.Timeout);
        }
    }

    /// <summary>Starts and stops the controller's action handler.</summary>
    internal static class ActionInvoker
    {
        internal static class Controller
        {
            internal static void SetDefaultHandler(ActionHandler handler)
            {
                handler.CreateThread();
            }

            internal static void ShutDown(ActionHandler handler)
            {
                handler.KillThread();
            }
        }
    }

    /// <summary>The action thread's log: entries go to LogProxy, trace notes to the trace listeners.</summary>
    internal static class EventHandler
    {
        private static readonly Stopwatch SinceStart = Stopwatch.StartNew();

        internal static void TraceEntry(string message)
        {
            Trace.WriteLine(message);
        }

        internal static void WriteLogEntry(string source, LogLevel level, LogCategory category, string function, string message)
        {
            LogProxy.AddLogging(source, level, category, function, message);
        }

        internal static string GetSecondsSinceStart()
        {
            return "[" + (int)SinceStart.Elapsed.TotalSeconds + " s] ";
        }

        internal static string FlattenException(Exception exception)
        {
            return exception.ToMessageAndCompleteStacktrace();
        }
    }

    /// <summary>The e-mail action line: a mail to the line's recipients.</summary>
    internal static class SendEmailActionCommand
    {
        internal static bool Send(string recipients, string subject, string body, out string error)
        {
            return EmailProxy.SendMailWithoutCheck(recipients, subject, body, out error);
        }
    }

    /// <summary>Whether a Modbus TCP device answers on its address and port.</summary>
    internal static class TcpIpCommands
    {
        internal static bool CheckIp(string ip, int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(ip, port).Wait(2000) && client.Connected;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("CheckIp " + ip + ":" + port + " " + e.Message);
                return false;
            }
        }
    }

    /// <summary>
    /// The Modbus TCP writes of the action lines, through ModbusTcpProxy's connection per device.
    /// The line's byte order is the device's big-endian register order.
    /// </summary>
    internal static class TcpIpModbusCommands
    {
        private static bool Connect(string ip, int port)
        {
            return ModbusTcpProxy.IsConnected(ip, port) || ModbusTcpProxy.AddClient(ip, port);
        }

        /// <summary>Function 5: writes one coil.</summary>
        internal static bool DiscreteInputStatus(string ip, int port, byte slave, ushort address, bool value)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteSingleCoil(ip, port, slave, address, value);
        }

        /// <summary>Functions 3 and 16: sets one bit of a holding register.</summary>
        internal static bool HoldingRegisterBitWrite(string ip, int port, byte slave, ushort address, int bit, bool value, int timeout)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteMultipleHoldingRegisterBit(ip, port, slave, address, bit, value, ByteOrder.AB_CD);
        }

        /// <summary>Functions 3 and 6: sets one bit of a single register.</summary>
        internal static bool InputRegisterBitWrite(string ip, int port, byte slave, ushort address, int bit, bool value, int timeout)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteSingleHoldingRegisterBit(ip, port, slave, address, bit, value, ByteOrder.AB_CD);
        }

        /// <summary>Function 6: writes one register.</summary>
        internal static bool InputRegisterStatus(string ip, int port, byte slave, ushort address, short value, int timeout)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteSingleHoldingRegister(ip, port, slave, address, value, ByteOrder.AB_CD);
        }

        /// <summary>Function 16: writes a 16-bit value.</summary>
        internal static bool HoldingRegisterBulkWrite(string ip, int port, byte slave, ushort address, short value, int timeout)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteMultipleHoldingRegisters(ip, port, slave, address, value, ByteOrder.AB_CD);
        }

        /// <summary>Function 16: writes a value over two registers.</summary>
        internal static bool Write(string ip, int port, byte slave, ushort address, float value, int timeout)
        {
            return Connect(ip, port) && ModbusTcpProxy.WriteMultipleHoldingRegisters(ip, port, slave, address, value, ByteOrder.AB_CD);
        }
    }

    /// <summary>The Modbus RTU writes of the action lines, through ModbusRtuProxy's master per serial port.</summary>
    internal static class ModbusRtuCommands
    {
        /// <summary>Opens the port (once) with the line's settings; false when it cannot be opened.</summary>
        internal static bool IsValid(string port, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            return ModbusRtuProxy.AddSerialPort(port, baudRate, parity, dataBits, stopBits);
        }

        internal static bool DiscreteInputStatus(string port, byte slave, ushort address, bool value)
        {
            return ModbusRtuProxy.WriteSingleCoil(port, slave, address, value);
        }

        internal static bool HoldingRegisterBitWrite(string port, byte slave, ushort address, int bit, bool value, int timeout)
        {
            return ModbusRtuProxy.WriteMultipleHoldingRegisterBit(port, slave, address, bit, value, ByteOrder.AB_CD);
        }

        internal static bool InputRegisterBitWrite(string port, byte slave, ushort address, int bit, bool value, int timeout)
        {
            return ModbusRtuProxy.WriteSingleHoldingRegisterBit(port, slave, address, bit, value, ByteOrder.AB_CD);
        }

        internal static bool InputRegisterStatus(string port, byte slave, ushort address, short value, int timeout)
        {
            return ModbusRtuProxy.WriteSingleHoldingRegister(port, slave, address, value, ByteOrder.AB_CD);
        }

        internal static bool HoldingRegisterBulkWrite(string port, byte slave, ushort address, short value, int timeout)
        {
            return ModbusRtuProxy.WriteMultipleHoldingRegisters(port, slave, address, value, ByteOrder.AB_CD);
        }

        internal static bool Write(string port, byte slave, ushort address, float value, int timeout)
        {
            return ModbusRtuProxy.WriteMultipleHoldingRegisters(port, slave, address, value, ByteOrder.AB_CD);
        }
    }
}
