/*
 * Builds a Modbus function 17 (Report Slave ID) request for use as an IModbusMessage. The frame is
 * the slave address followed by the PDU, which holds only the function code. TransactionId,
 * StartAddress and NumberOfPoints are stored but never written into either byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modbus.Device;
using Modbus.Message;
namespace DraraLix.Helpers
{
	public class ReportSlaveIdMessage:IModbusMessage
	{
		// Data
		private ushort _transactionId;
		private byte _functionCode;
		private byte _slaveAddress;

		private ushort _startAddress;
		private ushort _numberOfPoints;

		// Construction
		public ReportSlaveIdMessage(byte slaveAddress)
		{
			// Function code 17 is the Modbus Report Slave ID request, which carries no data bytes.
			FunctionCode = 17;
			SlaveAddress = slaveAddress;
		}

		// Properties
		public byte[] MessageFrame
		{
			get
			{
				// Example: slave address 1 gives the frame {0x01, 0x11}.
				List<byte> frame = new List<byte>();
				frame.Add(SlaveAddress);
				frame.AddRange(ProtocolDataUnit);
				return frame.ToArray();
			}
		}

		public byte[] ProtocolDataUnit
		{
			get
			{
				List<byte> frame = new List<byte>();
				frame.Add(FunctionCode);
				return frame.ToArray();
			}
		}
		public ushort TransactionId
		{
			get
			{
				return this._transactionId;
			}
			set
			{
				this._transactionId = value;
			}
		}

		public byte FunctionCode
		{
			get
			{
				return this._functionCode;
			}
			set
			{
				this._functionCode = value;
			}
		}

		public byte SlaveAddress
		{
			get
			{
				return this._slaveAddress;
			}
			set
			{
				this._slaveAddress = value;
			}
		}

		public ushort StartAddress
		{
			get
			{
				return this._startAddress;
			}
			set
			{
				this._startAddress = value;
			}
		}

		public ushort NumberOfPoints
		{
			get
			{
				return this._numberOfPoints;
			}
			set
			{
				this._numberOfPoints = value;
			}
		}

		// Methods
		public void Initialize(byte[] frame)
		{
			if (frame == null)
			{
				throw new ArgumentNullException("frame");
			}

			// Requires exactly 6 bytes but reads only the first two, the slave address and
			// function code; the rest are ignored.
			if (frame.Length != 6)
			{
				throw new ArgumentException("Message frame must contain 6 bytes.", "frame");
			}

			SlaveAddress = frame[0];
			FunctionCode = frame[1];
		}
	}
}
