/*
 * Connects to a Modbus TCP device, reads each configured channel's registers or coils and stores
 * the converted readings as recorded values. The constructor registers a client for the source's
 * ip and port and reads a scaling exponent for each channel that has a factor register, so
 * construction fails if a device cannot be reached or validated. Receive first calls
 * CheckConnection, which re-creates the client when it is not connected, and then polls the given
 * channels one at a time. All register access goes through the static ModbusTcpProxy, keyed by ip
 * and port, with 502 used whenever the source has no port.
 */
namespace DraraLix.Service.Mediators
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Sockets;
    
    using Modbus.Data;
    
    using ModbusTcpMaster = DraraLix.Service.Proxies.ModbusTcpProxy;
    
    using DraraLix.DataLayer;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.Service.Proxies;
    using DraraLix.Service.Helpers;

    using Channel = DraraLix.DataLayer.DataClasses.Channel;
    using RecordedValue = DraraLix.DataLayer.DataClasses.RecordedValue;
    
    internal sealed class ModbusTcpMediator : Mediator
    {
        public ModbusTcpMediator(Source source)
            : base(source)
        {
            if (_source.port.HasValue)
            {
                var iport = _source.port.Value;
                string ip = _source.ip;
                // A client is registered here only when the source has an explicit port; without
                // one, CheckConnection later adds it under port 502.
                if (!ModbusTcpMaster.AddClient(ip, iport))
                {
                    throw new Exception(Strings.ModbusCannotConnectToSource + _source.Name);
                }
            }
            // The Modbus unit address falls back to 1 when the source has no station, and the cast
            // keeps only the low byte.
            var unitaddr = (byte)(source.station.HasValue? source.station.Value:1) ;
            // Only supported channels with a positive factor register get a factor read from the
            // device; all others keep their configured factor.
            foreach (Channel channel in source.Channels.Where(c=>c.IsSupported() && c.GetFactorRegister()>0))
            {
                var regBase = channel.GetFactorRegister();
                int? startReg = channel.Source.GetRegisterOffset();
                // The source offset shifts the channel's register number, e.g. factor register 10
                // with offset 1000 reads address 1010; a null offset skips the read.
                int? addr = (startReg.HasValue? regBase +startReg.Value:(int?)null);
                                   
                if (addr.HasValue)
                {
                    ushort[] result = null;
                    if(channel.GetRegisterType()== RegisterTypes.InputRegister) // read only
                    {
                        // Input registers are read-only; every other type is read from holding
                        // registers, one register in each case.
                        result = ModbusTcpMaster.ReadInputRegisters(_source.ip, _source.port ?? 502, unitaddr, (ushort)addr, 1);
                    }
                    else
                    {
                        result = ModbusTcpMaster.ReadHoldingRegisters(_source.ip, _source.port ?? 502, unitaddr, (ushort)addr, 1);
                    }
                    
                    if(result!=null && result.Any())
                    {
                        // The register is turned into bytes in the source's byte order and read as
                        // a signed 16-bit exponent, so an exponent of -2 sets factor 0.01 and 3
                        // sets 1000.
                        var exponent = BitConverter.ToInt16(ValueHandler.GetByteArray(result, channel.Source.GetByteOrder()), 0);
                        channel.factor = Math.Pow(10d, exponent);
                    }
                    else
                    {
                        // A null or empty read aborts construction of the whole mediator, not just
                        // this channel.
                        throw new Exception(string.Format(Strings.ModbusCannotValidateSource, _source.Name, channel.name));
                    }                    
                }
            }
        }
        
        /// <summary>
        /// Returns true only when at least one channel produced a non-null converted value; it
        /// returns false on a failed connection or on any exception.
        /// </summary>
        public override bool Receive(List<Channel> channelsToCollect)
        {
            var result = false;
            try
            {
                if (CheckConnection()) // Lesen
                {
                    // One timestamp is taken per pass and shared by every value recorded in it.
                    var logTime = Functions.UseLocalTime ? DateTime.UtcNow.ToLocalTime() : DateTime.UtcNow;
                    foreach (var item in channelsToCollect)
                    {
                        // Cancellation stops the loop between channels, keeping values already
                        // recorded.
                        if (Cancelled) break;
                        var unitaddr = (byte)(_source.station.HasValue? _source.station.Value:1) ;
                        
                        bool[] coilResult = null;
                        ushort[] regResult = null;
                        
                        switch(item.GetRegisterType())
                        {
                            case RegisterTypes.Coil: 
                                // The address is start register plus source offset; a null offset
                                // makes the nullable cast throw, which the outer catch turns into
                                // a false result.
                                coilResult  = ModbusTcpMaster.ReadCoils(_source.ip, _source.port ?? 502, unitaddr, (ushort)(item.GetStartRegister()+item.Source.GetRegisterOffset()), (ushort)item.GetNumberRegisters()); break;
                            case RegisterTypes.InputRegister:
                                regResult = ModbusTcpMaster.ReadInputRegisters(_source.ip, _source.port ?? 502, unitaddr, (ushort)(item.GetStartRegister()+item.Source.GetRegisterOffset()), (ushort)item.GetNumberRegisters()); break;
                            case RegisterTypes.HoldingRegister: 
                                regResult           = ModbusTcpMaster.ReadHoldingRegisters(_source.ip, _source.port ?? 502, unitaddr, (ushort)(item.GetStartRegister()+item.Source.GetRegisterOffset()), (ushort)item.GetNumberRegisters()); break;
                        }
                        
                        // A read counts only if exactly the requested number of items came back; a
                        // register type outside the three cases leaves both results null and lands
                        // in the warning branch.
                        if ((coilResult != null && coilResult.Count() == item.GetNumberRegisters()) || (regResult != null && regResult.Count() == item.GetNumberRegisters()))//Datenabfrage erfolgreich
                        {
                            // Byte order comes from the channel's source.
                            var sordConv = item.Source.GetByteOrder().ToString();
                            string rawResult;
                            string value;
                            string deltaValue;
                            if( item.GetRegisterType()==RegisterTypes.Coil)
                            {
                                // Only the first coil is used, mapped to "1" or "0".
                                rawResult = coilResult[0] ? "1" : "0";
                                // The previous value, if any, is handed to the conversion, which
                                // also returns the delta through deltaValue.
                                value = ValueHandler.ProcessValue(rawResult, item, _convSep1, _convSep2, item.LastValue == null ? null : item.LastValue.Value, out deltaValue);
                            }else{
                                // Raw register words are kept space-separated, e.g. registers 12
                                // and 345 give "12 345".
                                rawResult = string.Join(" ", regResult);
                                value = ValueHandler.ProcessValue(regResult, item, _convSep1, _convSep2, item.LastValue == null ? null : item.LastValue.Value, out deltaValue);
                            }
                            // A null value means the conversion rejected the data. The
                            // channel is skipped without a log entry and does not count as
                            // success.
                            if (value == null) continue;
                            // Success is set before storing, so a channel whose value fails to
                            // store still makes the pass succeed.
                            result = true;
                            
                            try
                            {
                                item.AddRecordedValue(new RecordedValue
                                {
                                    UtcTimestamp                = logTime,
                                    RawValue                    = rawResult,
                                    ConvertedValue              = value,             //set by ProcessValue()
                                    DeltaValue                  = deltaValue,
                                    SourceId                    = item.Source.Id,
                                    SourceName                  = item.Source.Name,
                                    ChannelId                   = item.GetId(),
                                    ChannelName                 = item.name
                                });
                            }
                            catch(Exception e)
                            {
                                // A storage failure is logged and the loop moves on to the next
                                // channel.
                                LogProxy.AddLogging("ModbusTcpMediator", LogLevel.FatalError, LogCategory.System, "Receive", string.Format(Strings.ModbusCannotAddChannel + "[" + _source.Name + "]", rawResult, item.name, e.GetInnerMostCritical()));
                            }//catch
                        }
                        else
                        {
                            // A short, oversized or missing read only logs a warning; the
                            // remaining channels are still polled.
                            LogProxy.AddLogging("ModbusTcpMediator", LogLevel.Warning, LogCategory.System, "Receive", string.Format(Strings.InputDataNotMatching, _source.Name, item.name));
                        }
                    }//foreach                    
                }//if
                else
                {
                    LogProxy.AddLogging("ModbusTcpMediator", LogLevel.FatalError, LogCategory.System, "Receive", string.Concat(Strings.SiemensCannotConnectToSource + "[" + _source.Name + "]", "502"));
                    // The client is left as it is here; the next call retries through
                    // CheckConnection.
                    return false;
                }//else
            }
            catch (Exception e)
            {
                // Any exception drops the client for this endpoint before the failure is logged.
                ModbusTcpMaster.CloseClient(_source.ip, _source.port ?? 502);
                LogProxy.AddLogging("ModbusTcpMediator", LogLevel.Warning, LogCategory.System, "Receive", string.Concat(Strings.ModbusCannotReadFromSource + "[" + _source.Name + "]", e.GetInnerMostCritical()));
                return false;
            }
            return result;//succeeded
        }//function
        
        /// <summary>
        /// Nothing is held open per call, so stopping has no work and always reports success.
        /// </summary>
        public override bool Stop()
        {
            return true;
        }//function
        
        /// <summary>
        /// Returns false only when re-creating the client throws something other than a
        /// SocketException.
        /// </summary>
        private bool CheckConnection()
        {
            if (!ModbusTcpMaster.IsConnected(_source.ip, _source.port ?? 502))
            {
                try {
                    // The stale client is closed first so the following AddClient starts from a
                    // fresh registration.
                    ModbusTcpMaster.CloseClient(_source.ip, _source.port ?? 502);
                    // A blank ip skips the re-add.
                    if (!Functions.IsStringEmptyOrWhiteSpace(_source.ip))
                    {
                        ModbusTcpMaster.AddClient(_source.ip, _source.port ?? 502);
                    }
                    LogProxy.AddLogging("ModbusTcpMediator", LogLevel.Debug, LogCategory.System, "CheckConnection", Strings.DeviceSourceConnectionSuccessful + "[" + _source.Name + "]");
                } catch (SocketException e) {
                    // When the socket reports it is already connected, the client is rebuilt, but
                    // only for a source with an explicit port.
                    if (e.ErrorCode == (int)SocketError.IsConnected) {
                    ModbusTcpMaster.CloseClient(_source.ip, _source.port ?? 502);
                    if (_source.port.HasValue)
                        ModbusTcpMaster.AddClient(_source.ip, _source.port.Value);
                    }
                } catch (Exception e) {
                    LogProxy.AddLogging("ModbusTcpMediator", LogLevel.Warning, LogCategory.System, "CheckConnection", e.GetInnerMostCritical());
                    return false;
                }
            }
            return true;
        }//function
    }//class
}//namespace
