/*
 * Builds and parses a six-byte Modbus request: slave address, function code, then a start address
 * and a point count, each as two bytes with the high byte first. MessageFrame puts the slave
 * address in front of ProtocolDataUnit, and Initialize reads that same layout back into the
 * properties, so a frame parsed and then rebuilt comes out byte for byte the same. The transaction
 * ID is only stored and plays no part in either direction.
 */
using System;
using System.Collections.Generic;
using Modbus.Message;

namespace DraraLix.Service.Helpers
{
    public class ReportSlaveIdMessage : IModbusMessage
    {
        private byte _functionCode;
        private byte _slaveAddress;
        private ushort _startAddress;
        private ushort _numberOfPoints;
        /// <summary>
        /// Defaults to 0; neither MessageFrame nor Initialize reads or writes it.
        /// </summary>
        private ushort _transactionId;

        public ReportSlaveIdMessage(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            // Fixed here but still writable; Initialize replaces it with whatever byte 1 of a
            // parsed frame holds.
            _functionCode = 0x11;
            _slaveAddress = slaveAddress;
            _startAddress = startAddress;
            _numberOfPoints = numberOfPoints;
        }

        #region Implementation of IModbusMessage

        /// <summary>
        ///     Gets the function code.
        /// </summary>
        public byte FunctionCode
        {
            get { return _functionCode; }
            set { _functionCode = value; }
        }

        /// <summary>
        ///     Gets the slave address.
        /// </summary>
        public byte SlaveAddress
        {
            get { return _slaveAddress; }
            set { _slaveAddress = value; }
        }

        /// <summary>
        ///     Gets the starting address.
        /// </summary>
        public ushort StartAddress
        {
            get { return _startAddress; }
            set { _startAddress = value; }
        }

        /// <summary>
        ///     Gets the amount of input points to read.
        /// </summary>
        public ushort NumberOfPoints
        {
            get { return _numberOfPoints; }
            set { _numberOfPoints = value; }
        }

        /// <summary>
        ///     Gets the message frame.
        /// </summary>
        public byte[] MessageFrame
        {
            get
            {
                // Rebuilt on every read, so later property changes show up; the result is 1 + 5 =
                // 6 bytes.
                var frame = new List<byte>();
                frame.Add(SlaveAddress);
                frame.AddRange(ProtocolDataUnit);
                return frame.ToArray();
            }
        }

        public byte[] ProtocolDataUnit
        {
            get
            {
                var frame = new List<byte>();
                frame.Add(FunctionCode);
                // HostToNetworkOrder followed by GetBytes gives high byte first on any host:
                // StartAddress 0x0102 becomes bytes 01 02. In an unchecked context the short casts
                // keep the bit pattern, so 0xFFFF still writes FF FF.
                frame.AddRange(BitConverter.GetBytes((short) System.Net.IPAddress.HostToNetworkOrder((short) StartAddress)));
                frame.AddRange(BitConverter.GetBytes((short) System.Net.IPAddress.HostToNetworkOrder((short) NumberOfPoints)));
                return frame.ToArray();
            }
        }

        /// <summary>
        /// Gets or sets the transaction ID.
        /// </summary>
        /// <returns>The transaction ID.</returns>
        public ushort TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }

        /// <summary>
        /// Expects exactly 6 bytes in the order MessageFrame writes: slave address, function code,
        /// start, count.
        /// </summary>
        public void Initialize(byte[] frame)
        {
            if (frame == null)
                throw new ArgumentNullException("frame");
            if (frame.Length != 6)
                throw new ArgumentException("Message frame must contain 6 bytes.", "frame");
            SlaveAddress = frame[0];
            FunctionCode = frame[1];
            // ToInt16 reads bytes 2 and 3 in host order and NetworkToHostOrder undoes the
            // big-endian layout, so bytes 01 02 give 0x0102; the ushort cast brings back values
            // above 0x7FFF.
            StartAddress = (ushort) System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 2));
            NumberOfPoints = (ushort) System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, 4));
        }

        #endregion
    }
}
