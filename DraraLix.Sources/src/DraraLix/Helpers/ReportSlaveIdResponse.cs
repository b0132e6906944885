/*
 * Models a Modbus report-server-id response. Initialize parses a raw frame into the server
 * address, function code, byte count and a register collection of the data bytes. ProtocolDataUnit
 * and MessageFrame rebuild bytes from those values, and DeviceType reads the first one or two data
 * bytes to pick a device label. Initialize has to run before DeviceType or ProtocolDataUnit,
 * because both read _data, which is null on a new instance. Exceptions in the parsing, lookup and
 * function-code paths are logged and then rethrown with throw, so callers still see the original
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Modbus.Data;
using Modbus.Message;
using Unme.Common;

namespace DraraLix.Helpers
{
    /// <summary>
    /// Report server id response.  
    /// </summary>
    public class ReportSlaveIdResponse : IModbusMessage
    {
         #region Fields

        private byte _functionCode;

        /// <summary>
        /// Holds the data bytes that follow the byte count. Only Initialize assigns it.
        /// </summary>
        private RegisterCollection _data;
        
        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSlaveIdResponse"/> class.
        /// </summary>
        public ReportSlaveIdResponse()
            : base()
        {
        }

        #endregion


        #region Device Info

        /// <summary>
        /// Maps the first byte of _data.ByteData() to a label. For codes 3, 5, 8 and 10 to 19, the
        /// second byte picks the variant. For example, bytes 5 then 2 give the third entry of the
        /// code-5 list, while 8 then 7 fall to that list's default. Codes 0, 6 and anything above
        /// 19 give "Unknown".
        /// </summary>
        public string DeviceType
        {
            get
            {
                try
                {
                    // If there is no data, or Initialize has not run, the indexing throws here;
                    // the catch below logs the exception and rethrows it.
                    switch (_data.ByteData()[0])
                    {
                            
                        case 1:
                            return "M91 Core|Basic";
                        case 2:
                            return "M107 Flex|Basic";
                        case 3:
                        {
                            // Only a second byte of 1 is singled out; every other value, including
                            // 0, takes the default label.
                            switch (_data.ByteData()[1])
                            {
                                case 1:
                                    return "iCON|M2 Micro|Basic";
                                default:
                                    return "RM9p|Continental Detroit|Basic";
                            }
                        }
                        case 4:
                            return "M94 Flex|Basic";
                        case 5:
                            // Second bytes 0 to 3 pick named variants, and 4 or above gets the
                            // default label.
                            switch (_data.ByteData()[1])
                            {
                                case 0:
                                    return "MM2|Standard PLC";
                                case 1:
                                    return "MM2|CDMA 1X”EV-DO Rev.A";
                                case 2:
                                    return "MM2|GPRS/EDGE";
                                case 3:
                                    return "MM2|UMTS(WCDMA)/HSDPA";
                                default:
                                    return "MM2|Universal PLC";
                            }
                        case 7:
                            return "Waage voice|Basic";
                        case 8:
                            switch (_data.ByteData()[1])
                            {
                                case 0:
                                    return "MX24|M2M";
                                case 1:
                                    return "MX24|CDMA1X/EVDO";
                                case 2:
                                    return "MX24|GPRS";
                                case 3:
                                    return "MX24|UMTS/HSDPA";
                                default:
                                return "MX24 Universal GSM/HSDPA";
                            }
                        case 9:
                            return "Res2/kz/kzn";
                        case 10:
                            // Codes 10 to 19 all compare the second byte with 255 only; any other
                            // value, including 0, takes the else label.
                            if (_data.ByteData()[1] == 255)
                            {
                                return "P18 tandem|M94 Tandem";
                            }
                            else
                            {
                                return "P18 Master/re-feeder";
                            }
                        case 11:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "Oil - MM1|Universal PLC";
                            }
                            else
                            {
                                return "RMu|Universal M91";
                            }
                        case 12:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "Oil - MM1|Universal PLC Gen2";
                            }
                            else
                            {
                                return "RMu|Universal M91";
                            }
                        case 13:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "Oil - MM1|Universal PLC Lite";
                            }
                            else
                            {
                                return "RMu|Universal M91";
                            }
                        case 14:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "Oil - ISU-496 / CCU 720|Universal PLC S3500";
                            }
                            else
                            {
                                return "Oil - ISU-496 / CCU 720|Added Controller";
                            }
                        case 15:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "Oil - MM1|Universal CDMA 800Mhz/1900Mhz";
                            }
                            else
                            {
                                return "Oil - ISU-496 / CCU 720|Added Controller";
                            }
                        case 16:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "MM2|Universal PLC S3500";
                            }
                            else
                            {
                                return "RMu|Data Logger M940 - Universal UMTS/HSPA";
                            }
                        case 17:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "MM1|Standard CDMA 800/1900Mhz";
                            }
                            else
                            {
                                return "RMu|Data Logger LV Tandem M940";
                            }
                        case 18:
                            if (_data.ByteData()[1] == 255)
                            {
                                return "MM2|Universal PLC S3600";
                            }
                            else
                            {
                                return "RMu|Data Logger LV Tandem M940";
                            }
                        case 19:
                            if (_data.ByteData()[1] == 255)
                            {
                                    return "Oil - MM1|Universal CDMA 800Mhz/1900Mhz S3600";
                            }
                            else
                            {
                                return "Oil - ISU-496 / CCU 720|Added Controller";
                            }
                        default:
                            return "Unknown";
                    }
                }
                catch (Exception ex)
                {
                    // A bare throw keeps the original stack trace for the caller after logging.
                    Logging.Log.Error(this, ex);
                    throw;
                }
               
            }
        }

        #endregion


        #region IModbusMessage Members

        /// <summary>
        /// Gets the bytes that make up the entire message.
        /// </summary>
        /// <value></value>
        public byte[] MessageFrame
        {
            // Prepends the server address to the PDU, so the frame is always one byte longer than
            // ProtocolDataUnit. Nothing else, such as a checksum, is added here.
            get
            {
                List<byte> _frameBytes;

                List<byte> _header = new List<byte>();

                _header.Add(this.SlaveAddress);

                // _frameBytes is the same list as _header, so AddRange below appends after the
                // address byte.
                _frameBytes = _header;

                _frameBytes.AddRange(this.ProtocolDataUnit);

                return _frameBytes.ToArray();
            }
        }

        /// <summary>
        /// Gets the bytes that make up the protocol data unit (PDU) of the message.
        /// </summary>
        /// <value></value>
        public byte[] ProtocolDataUnit
        {
            // Writes the function code, then ByteCount, then the data bytes, in the same order
            // Initialize reads them. ByteCount is written as stored, not counted from _data.
            // Calling this before Initialize fails at the ByteData call.
            get
            {
                List<byte> _frameBytes = new List<byte>();

                _frameBytes.Add(_functionCode);
                _frameBytes.Add(this.ByteCount);

                _frameBytes.AddRange(_data.ByteData());

                return _frameBytes.ToArray();
            }
        }

        /// <summary>
        /// Gets or sets the transaction id.  The transaction id is used for pairing request and response messages.
        /// </summary>
        /// <value>The transaction id.</value>
        public UInt16 TransactionId { get; set; }

        /// <summary>
        /// Gets or sets the function code.
        /// </summary>
        /// <value>The function code.</value>
        public byte FunctionCode
        {
            // The getter and setter only read and write the field; their catch blocks log with the
            // value and rethrow.
            get
            {
                try
                {
                    return _functionCode;
                }
                catch (Exception ex)
                {
                    Logging.Log.Error(this, ex);
                    throw;
                }
            }
            set
            {
                try
                {
                    _functionCode = value;
                }
                catch (Exception ex)
                {
                    Logging.Log.Error(this, ex, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the slave address.
        /// </summary>
        /// <value>The slave address.</value>
        public byte SlaveAddress { get; set; }

        /// <summary>
        /// Gets or sets the bytes in length of the modbus message data.
        /// </summary>
        /// <value>The byte count.</value>
        public byte ByteCount { get; set; }

        /// <summary>
        /// Initializes the message with the specified modbus frame.
        /// </summary>
        /// <param name="frame">The modbus frame.</param>
        public void Initialize(byte[] frame)
        {
            try
            {
                if (frame == null)
                    throw new ArgumentNullException("frame");
                // Length < 3 is tested first, so frame[2] is never read from a frame too short to
                // hold it. Example: a byte count of 4 needs at least 3 + 4 = 7 bytes, so a 6-byte
                // frame with that count is rejected here.
                if (frame.Length < 3 || frame.Length < (3 + frame[2]))
                    throw new ArgumentException("The frame is not the correct length.", "frame");

                // The frame is the slave address, the function code, the byte count and the data,
                // which starts at index 3.
                this.SlaveAddress = frame[0];
                this.FunctionCode = frame[1];
                this.ByteCount = frame[2];

                // Takes ByteCount bytes starting at index 3, which the length check guarantees
                // exist. Any bytes past them are left out of _data.
                _data = new RegisterCollection(frame.Slice(3, this.ByteCount).ToArray());
            }
            catch (Exception ex)
            {
                // The raw frame is logged with the exception so that the bad input can be seen.
                Logging.Log.Error(this, ex, frame);
                throw;
            }
        }

      
        #endregion
    }
}
