using System;
using System.Linq;
using System.Text;
using Modbus.Message;

namespace DraraLix.Helpers
{
	/// <summary>
	/// The Report Slave ID answer of the A-2-55, A-2-57 and A-2-59 meters: after the byte count the data is the
	/// meter's type as ASCII text (padded with NULs or blanks).
	/// </summary>
	public class A2xxReportSlaveIdResponse : IModbusMessage
	{
		private byte[] _data = new byte[0];

		public string DeviceType
		{
			get { return Encoding.ASCII.GetString(_data).Trim('\0', ' '); }
		}

		public byte FunctionCode { get; set; }

		public byte SlaveAddress { get; set; }

		public ushort TransactionId { get; set; }

		public byte[] ProtocolDataUnit
		{
			get { return new[] { FunctionCode, (byte)_data.Length }.Concat(_data).ToArray(); }
		}

		public byte[] MessageFrame
		{
			get { return new[] { SlaveAddress }.Concat(ProtocolDataUnit).ToArray(); }
		}

		/// <summary>The frame is the slave address, the function code, the byte count and the data.</summary>
		public void Initialize(byte[] frame)
		{
			if (frame == null)
				throw new ArgumentNullException("frame");
			if (frame.Length < 3 || frame.Length < 3 + frame[2])
				throw new ArgumentException("The frame is not the correct length.", "frame");
			SlaveAddress = frame[0];
			FunctionCode = frame[1];
			_data = frame.Skip(3).Take(frame[2]).ToArray();
		}
	}
}
