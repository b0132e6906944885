// Stand-in for NModbus (Modbus, Modbus.Message, Modbus.Data, Modbus.Utility), which is not served:
// the message interface custom requests implement, the exception for a slave's exception reply,
// register data built from reply bytes, and value/CRC helpers.
using System;
using System.Collections.ObjectModel;

namespace Modbus
{
    /// <summary>Thrown when the slave answers with an exception reply (function code | 0x80).</summary>
    public class SlaveException : Exception
    {
        public SlaveException(byte slaveAddress, byte functionCode, byte slaveExceptionCode)
            : base(string.Format("Slave {0} answered function {1} with exception code {2}.", slaveAddress, functionCode, slaveExceptionCode))
        {
            FunctionCode = functionCode;
            SlaveExceptionCode = slaveExceptionCode;
        }

        public byte FunctionCode { get; private set; }

        public byte SlaveExceptionCode { get; private set; }
    }
}

namespace Modbus.Message
{
    public interface IModbusMessage
    {
        byte FunctionCode { get; set; }

        byte SlaveAddress { get; set; }

        /// <summary>The slave address followed by the PDU.</summary>
        byte[] MessageFrame { get; }

        byte[] ProtocolDataUnit { get; }

        ushort TransactionId { get; set; }

        /// <summary>Fills the message from a received frame (slave address followed by the PDU).</summary>
        void Initialize(byte[] frame);
    }
}

namespace Modbus.Data
{
    /// <summary>16-bit registers, built from big-endian byte pairs (an odd last byte is the high byte).</summary>
    public class RegisterCollection : Collection<ushort>
    {
        public RegisterCollection(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i += 2)
                Add((ushort) ((bytes[i] << 8) | (i + 1 < bytes.Length ? bytes[i + 1] : 0)));
        }

        /// <summary>The registers as big-endian bytes.</summary>
        public byte[] ByteData()
        {
            byte[] bytes = new byte[Count * 2];
            for (int i = 0; i < Count; i++)
            {
                bytes[i * 2] = (byte) (this[i] >> 8);
                bytes[i * 2 + 1] = (byte) this[i];
            }
            return bytes;
        }
    }
}

namespace Modbus.Utility
{
    public static class ModbusUtility
    {
        /// <summary>The IEEE 754 single whose upper 16 bits are highOrderValue.</summary>
        public static float GetSingle(ushort highOrderValue, ushort lowOrderValue)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(((uint) highOrderValue << 16) | lowOrderValue), 0);
        }

        /// <summary>CRC-16/MODBUS (initial FFFF, reflected polynomial A001) of the first count bytes.</summary>
        internal static ushort CalculateCrc(byte[] data, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (ushort) ((crc >> 1) ^ 0xA001) : (ushort) (crc >> 1);
            }
            return crc;
        }
    }
}
