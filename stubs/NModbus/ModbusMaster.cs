// Stand-in for NModbus (Modbus.Device), which is not served: Modbus masters over a TcpClient
// (Modbus TCP) and over a SerialPort (Modbus RTU), with the read and write functions the service
// and the Sources module call, and custom messages (e.g. Report Slave ID) for device probing.
using System;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using Modbus.IO;
using Modbus.Message;

namespace Modbus.Device
{
    public abstract class ModbusMaster : IDisposable
    {
        private readonly ModbusTransport _transport;

        internal ModbusMaster(ModbusTransport transport)
        {
            _transport = transport;
        }

        public ModbusTransport Transport
        {
            get { return _transport; }
        }

        /// <summary>Function 1: reads coils.</summary>
        public bool[] ReadCoils(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(slaveAddress, 1, startAddress, numberOfPoints);
        }

        /// <summary>Function 2: reads discrete inputs.</summary>
        public bool[] ReadInputs(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadBits(slaveAddress, 2, startAddress, numberOfPoints);
        }

        /// <summary>Function 3: reads holding registers.</summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 3, startAddress, numberOfPoints);
        }

        /// <summary>Function 4: reads input registers.</summary>
        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            return ReadRegisters(slaveAddress, 4, startAddress, numberOfPoints);
        }

        /// <summary>Function 5: writes one coil (FF00 on, 0000 off).</summary>
        public void WriteSingleCoil(byte slaveAddress, ushort coilAddress, bool value)
        {
            _transport.UnicastMessage(slaveAddress, Request(5, coilAddress, value ? (ushort) 0xFF00 : (ushort) 0));
        }

        /// <summary>Function 6: writes one holding register.</summary>
        public void WriteSingleRegister(byte slaveAddress, ushort registerAddress, ushort value)
        {
            _transport.UnicastMessage(slaveAddress, Request(6, registerAddress, value));
        }

        /// <summary>Function 16: writes consecutive holding registers.</summary>
        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            byte[] pdu = new byte[6 + data.Length * 2];
            Buffer.BlockCopy(Request(16, startAddress, (ushort) data.Length), 0, pdu, 0, 5);
            pdu[5] = (byte) (data.Length * 2);
            for (int i = 0; i < data.Length; i++)
            {
                pdu[6 + i * 2] = (byte) (data[i] >> 8);
                pdu[7 + i * 2] = (byte) data[i];
            }
            _transport.UnicastMessage(slaveAddress, pdu);
        }

        /// <summary>
        /// Sends a message the library has no type for and builds the response from the reply's
        /// frame (slave address followed by the PDU).
        /// </summary>
        public TResponse ExecuteCustomMessage<TResponse>(IModbusMessage request) where TResponse : IModbusMessage, new()
        {
            byte[] frame = _transport.UnicastMessage(request.SlaveAddress, request.ProtocolDataUnit);
            TResponse response = new TResponse();
            response.Initialize(frame);
            return response;
        }

        public void Dispose()
        {
            _transport.Dispose();
        }

        private bool[] ReadBits(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints)
        {
            byte[] frame = _transport.UnicastMessage(slaveAddress, Request(functionCode, startAddress, numberOfPoints));
            CheckByteCount(frame, (numberOfPoints + 7) / 8);
            bool[] bits = new bool[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                bits[i] = (frame[3 + i / 8] & (1 << (i % 8))) != 0;
            return bits;
        }

        private ushort[] ReadRegisters(byte slaveAddress, byte functionCode, ushort startAddress, ushort numberOfPoints)
        {
            byte[] frame = _transport.UnicastMessage(slaveAddress, Request(functionCode, startAddress, numberOfPoints));
            CheckByteCount(frame, numberOfPoints * 2);
            ushort[] registers = new ushort[numberOfPoints];
            for (int i = 0; i < numberOfPoints; i++)
                registers[i] = (ushort) ((frame[3 + i * 2] << 8) | frame[4 + i * 2]);
            return registers;
        }

        private static void CheckByteCount(byte[] frame, int expected)
        {
            if (frame.Length < 3 || frame[2] != (byte) expected || frame.Length < 3 + expected)
                throw new IOException(string.Format("Response holds {0} data bytes, expected {1}.", frame.Length < 3 ? 0 : frame[2], expected));
        }

        private static byte[] Request(byte functionCode, ushort address, ushort value)
        {
            return new[] { functionCode, (byte) (address >> 8), (byte) address, (byte) (value >> 8), (byte) value };
        }
    }

    public sealed class ModbusIpMaster : ModbusMaster
    {
        private ModbusIpMaster(ModbusTransport transport)
            : base(transport)
        {
        }

        /// <summary>A Modbus TCP master over the client's stream (taken when first used).</summary>
        public static ModbusIpMaster CreateIp(TcpClient tcpClient)
        {
            if (tcpClient == null)
                throw new ArgumentNullException("tcpClient");
            return new ModbusIpMaster(new ModbusIpTransport(tcpClient.GetStream));
        }
    }

    public interface IModbusSerialMaster
    {
        ModbusSerialTransport Transport { get; }
    }

    public sealed class ModbusSerialMaster : ModbusMaster, IModbusSerialMaster
    {
        private ModbusSerialMaster(ModbusSerialTransport transport)
            : base(transport)
        {
        }

        public new ModbusSerialTransport Transport
        {
            get { return (ModbusSerialTransport) base.Transport; }
        }

        /// <summary>A Modbus RTU master over an opened serial port.</summary>
        public static ModbusSerialMaster CreateRtu(SerialPort serialPort)
        {
            if (serialPort == null)
                throw new ArgumentNullException("serialPort");
            return new ModbusSerialMaster(new ModbusSerialTransport(() => serialPort.BaseStream));
        }
    }
}
