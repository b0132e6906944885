// Stand-in for NModbus (Modbus.IO), which is not served: the transports under the masters. They
// frame a request PDU for the wire (MBAP header over TCP, slave address and CRC-16 over a serial
// line, as the Modbus specifications give them), read the matching response and hand it back as
// slave address + PDU. Timeouts and exhausted retries surface as IOException/TimeoutException, an
// exception reply from the slave as SlaveException.
using System;
using System.IO;
using Modbus.Utility;

namespace Modbus.IO
{
    public abstract class ModbusTransport : IDisposable
    {
        private readonly Func<Stream> _openStream;
        private Stream _stream;

        internal ModbusTransport(Func<Stream> openStream)
        {
            _openStream = openStream;
            ReadTimeout = 1000;
            WriteTimeout = 1000;
            Retries = 3;
        }

        /// <summary>Milliseconds to wait for response bytes.</summary>
        public int ReadTimeout { get; set; }

        /// <summary>Milliseconds to wait for a request to be written.</summary>
        public int WriteTimeout { get; set; }

        /// <summary>How often a request is sent again after a timeout or a damaged reply.</summary>
        public int Retries { get; set; }

        /// <summary>
        /// Sends the PDU to the slave and returns the response as slave address + PDU. The stream is
        /// taken on first use, so a master made over an unconnected client fails on its first call.
        /// </summary>
        internal byte[] UnicastMessage(byte slaveAddress, byte[] pdu)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    Stream stream = GetStream();
                    WriteRequest(stream, slaveAddress, pdu);
                    byte[] frame = ReadResponse(stream, slaveAddress);
                    if ((frame[1] & 0x80) != 0)
                        throw new SlaveException(slaveAddress, (byte) (frame[1] & 0x7F), frame.Length > 2 ? frame[2] : (byte) 0);
                    if (frame[1] != pdu[0])
                        throw new IOException(string.Format("Received function code {0}, expected {1}.", frame[1], pdu[0]));
                    return frame;
                }
                catch (Exception e) when ((e is IOException || e is TimeoutException) && attempt < Retries)
                {
                }
            }
        }

        internal abstract void WriteRequest(Stream stream, byte slaveAddress, byte[] pdu);

        internal abstract byte[] ReadResponse(Stream stream, byte slaveAddress);

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new IOException("The connection closed before the response was complete.");
                read += n;
            }
            return buffer;
        }

        private Stream GetStream()
        {
            if (_stream == null)
                _stream = _openStream();
            if (_stream.CanTimeout)
            {
                _stream.ReadTimeout = ReadTimeout;
                _stream.WriteTimeout = WriteTimeout;
            }
            return _stream;
        }

        /// <summary>Lets go of the stream; the TcpClient or SerialPort stays its owner's to close.</summary>
        public void Dispose()
        {
            _stream = null;
        }
    }

    /// <summary>Modbus TCP: MBAP header (transaction id, protocol 0, length, unit id) + PDU.</summary>
    internal sealed class ModbusIpTransport : ModbusTransport
    {
        private ushort _transactionId;

        internal ModbusIpTransport(Func<Stream> openStream)
            : base(openStream)
        {
        }

        internal override void WriteRequest(Stream stream, byte slaveAddress, byte[] pdu)
        {
            _transactionId++;
            byte[] adu = new byte[7 + pdu.Length];
            adu[0] = (byte) (_transactionId >> 8);
            adu[1] = (byte) _transactionId;
            adu[4] = (byte) ((pdu.Length + 1) >> 8);
            adu[5] = (byte) (pdu.Length + 1);
            adu[6] = slaveAddress;
            Buffer.BlockCopy(pdu, 0, adu, 7, pdu.Length);
            stream.Write(adu, 0, adu.Length);
        }

        internal override byte[] ReadResponse(Stream stream, byte slaveAddress)
        {
            while (true)
            {
                byte[] header = ReadExactly(stream, 7);
                int length = (header[4] << 8) | header[5];
                if (header[2] != 0 || header[3] != 0 || length < 2)
                    throw new IOException("Invalid Modbus TCP header.");
                byte[] pdu = ReadExactly(stream, length - 1);
                // A late reply to an earlier (timed out) request is skipped.
                if (((header[0] << 8) | header[1]) != _transactionId)
                    continue;
                byte[] frame = new byte[length];
                frame[0] = header[6];
                Buffer.BlockCopy(pdu, 0, frame, 1, pdu.Length);
                return frame;
            }
        }
    }

    /// <summary>Modbus RTU: slave address + PDU + CRC-16 (low byte first).</summary>
    public class ModbusSerialTransport : ModbusTransport
    {
        internal ModbusSerialTransport(Func<Stream> openStream)
            : base(openStream)
        {
            CheckFrame = true;
        }

        /// <summary>Whether the CRC of a response is verified.</summary>
        public bool CheckFrame { get; set; }

        internal override void WriteRequest(Stream stream, byte slaveAddress, byte[] pdu)
        {
            byte[] adu = new byte[pdu.Length + 3];
            adu[0] = slaveAddress;
            Buffer.BlockCopy(pdu, 0, adu, 1, pdu.Length);
            ushort crc = ModbusUtility.CalculateCrc(adu, adu.Length - 2);
            adu[adu.Length - 2] = (byte) crc;
            adu[adu.Length - 1] = (byte) (crc >> 8);
            stream.Write(adu, 0, adu.Length);
        }

        internal override byte[] ReadResponse(Stream stream, byte slaveAddress)
        {
            byte[] head = ReadExactly(stream, 3);
            int rest;
            if ((head[1] & 0x80) != 0)
                rest = 0; // exception reply: head[2] is the exception code
            else if (head[1] == 5 || head[1] == 6 || head[1] == 15 || head[1] == 16)
                rest = 3; // echo of address and value/quantity
            else
                rest = head[2]; // reads and other replies carry a byte count
            byte[] tail = ReadExactly(stream, rest + 2);
            byte[] frame = new byte[3 + rest];
            Buffer.BlockCopy(head, 0, frame, 0, 3);
            Buffer.BlockCopy(tail, 0, frame, 3, rest);
            if (CheckFrame)
            {
                ushort crc = ModbusUtility.CalculateCrc(frame, frame.Length);
                if (tail[rest] != (byte) crc || tail[rest + 1] != (byte) (crc >> 8))
                    throw new IOException("Response CRC does not match.");
            }
            if (frame[0] != slaveAddress)
                throw new IOException(string.Format("Response from slave {0}, expected {1}.", frame[0], slaveAddress));
            return frame;
        }
    }
}
