using DraraLix.DataLayer.DataClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using DraraLix.Service.Proxies;

namespace Support
{
  internal sealed class ErrorReportEventArgs : EventArgs
  {
    internal Dictionary<string, string> values;
    internal Exception error;
    public Dictionary<string, string> Values
    {
      get
      {
        return this.values;
      }
    }
    public Exception Error
    {
      get
      {
        return this.error;
      }
    }
    internal ErrorReportEventArgs(Dictionary<string, string> values, Exception error)
    {
      this.values = values;
      this.error = error;
    }
  }
}
namespace DraraLix.Service.Mediators
{
  internal sealed class EclMediator : Mediator
  {
    private readonly bool _traceEnabled = false;
    public override bool Receive(List<Channel> channelsToCollect)
    {
      DateTime dateTime;
      // One timestamp is taken per pass and shared by every value from it. In AllInOne mode it is
      // UTC, otherwise local time.
      dateTime = !App._settingsManager.AppSettings.AllInOne ? DateTime.Now : DateTime.Now.ToUniversalTime();
      foreach (Channel channel in channelsToCollect)
      {
        if (this.Stopping())
          break;
        string s1 = EclUtility.BuildEclString(this._source.Connection.ConnectionString, this._source.CustomRegisters, channel.GsmConnectIndex, channel.RegStepCounter);
        // A null ECL string means this channel has nothing to convert, and it is skipped without
        // logging.
        if (s1 != null)
        {
          // Unit choice: the channel type's unit goes through GetUnitName, the default type's unit
          // is used as is, and with neither the NoUnit marker is used.
          string str1 = string.IsNullOrEmpty(channel.UnitStr) ? DefaultUnits.NoUnit : RegisterUtility.GetUnitName(channel.UnitStr);
          string str2;
          string str3 = EclUtility.ConvertResult(s1, channel, this._convSep1, this._convSep2, str1, out str2);
          // A null quality indicator means the conversion gave nothing to store.
          if (str3 != null)
          {
            try
            {
              channel.AddRecordedValue(new RecordedValue()
              {
                EntryDateTime = dateTime,
                UnitShortname = str1,
                SourceId = channel.SourceId,
                SourceName = this._source.Tag,
                ChannelId = channel.Id,
                ChannelName = channel.ShortIdentity,
                Value = str3,
                DeltaValue = str2
              });
            }
            catch (Exception ex)
            {
              EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_SaveModbusTCPExceptionValue, str3, channel.ShortIdentity, ExceptionHandler.ParseInnerExceptions(ex)));
            }
          }
        }
      }
      return true;
    }
    public override bool Stop()
    {
      return true;
    }
    public EclMediator(Source source)
      : base(source)
    {
      // Tracing is switched on only by a machine-level environment variable, compared without
      // regard to case.
      string environmentVariable = Environment.GetEnvironmentVariable(Constants.EnvironmentVariableDraraLixService, EnvironmentVariableTarget.Machine);
      if (environmentVariable != null && environmentVariable.ToLower() == Constants.OfflineLogEnabled)
      {
        AppTrace.Trace(Constants.APP_TraceOpening);
        this._traceEnabled = true;
      }
      // A failed licence check is only traced and logged here. Unlike the Modbus RTU mediator,
      // construction still completes.
      if (MediatorLicenseUtility.IsEclRuntimeMediatorAccepted(source.Connection.ConnectionString, source.Connection.HostName, source.Connection.PortNumber, source.Connection.UserName, source.Connection.Password))
        return;
      if (this._traceEnabled)
        AppTrace.Trace(string.Format(Constants.RuntimeMediatorFailTrace, source.Name));
      EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, Constants.NotAuthenticatedAppMessage);
    }
  }
  internal sealed class ModbusRtuMediator : Mediator
  {
    public override bool Receive(List<Channel> channelsToCollect)
    {
      bool flag = false;
      DateTime dateTime;
      try
      {
        // One timestamp is taken per pass and shared by every channel. In AllInOne mode it is UTC,
        // otherwise local time.
        dateTime = !App._settingsManager.AppSettings.AllInOne ? DateTime.Now : DateTime.Now.ToUniversalTime();
        foreach (Channel channel in channelsToCollect)
        {
          if (this.Stopping())
            break;
          // When the source has no slave id, unit 1 is addressed. A configured id above 255 is cut
          // down to its low byte by the byte cast.
          byte slave = !this._source.SlaveId.HasValue ? (byte) 1 : (byte) this._source.SlaveId.Value;
          bool[] flagArray = null;
          ushort[] numArray1 = null;
          switch (RegisterUtility.GetRegisterType(channel))
          {
            case RegisterTypes.Coil:
              flagArray = ModbusReadUtility.ReadDiscreteInputs(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.InputRegister:
              numArray1 = ModbusReadUtility.ReadInputRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.HoldingRegister:
              numArray1 = ModbusReadUtility.ReadHoldingRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.HoldingRegisterSingleBit:
              flagArray = ModbusReadUtility.ReadHoldingExtRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength, ByteDataConvertUtility.GetByteOrder(this._source));
              break;
          }
          string str2;
          string str3;
          string index;
          // A read only counts when it returned exactly BitLength items. Anything shorter, longer
          // or null, and any register type not handled in the switch, is logged as a step read
          // error and the channel is skipped.
          if (flagArray != null && flagArray.Count() == channel.BitLength || numArray1 != null && numArray1.Count() == channel.BitLength)
          {
            if (string.IsNullOrEmpty(channel.UnitStr))
            {
              index = DefaultUnits.NoUnit;
            }
            else
            {
              index = RegisterUtility.GetUnitName(channel.UnitStr);
            }
            string lStationUnit = index;
            // Discrete inputs and extended holding registers are converted from their first bit
            // only. Input and holding registers go through the Int16 converter with every word
            // read.
            str3 = RegisterUtility.GetRegisterType(channel) == RegisterTypes.Coil || RegisterUtility.GetRegisterType(channel) == RegisterTypes.HoldingRegisterSingleBit ? EclUtility.ConvertResult(flagArray[0].ToString(), channel, this._convSep1, this._convSep2, lStationUnit, out str2) : ModbusRtuUtility.ConvertInt16Channel(numArray1, channel, this._convSep1, this._convSep2, lStationUnit, out str2);
            // A null conversion result means there is nothing to store, so the channel is passed
            // over silently.
            if (str3 == null)
              continue;
            // The return value becomes true once at least one channel converts. A storage failure
            // after that does not clear it.
            flag = true;
          }
          else
          {
            EventLogger.Log(this._source.AdvancedInfo, LogLevel.Info, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_ChannelStepReadErrorValue, this._source.Name, channel.ShortIdentity));
            continue;
          }
          try
          {
            channel.AddRecordedValue(new RecordedValue()
            {
              EntryDateTime = dateTime,
              UnitShortname = index,
              SourceId = channel.SourceId,
              SourceName = this._source.Tag,
              ChannelId = channel.Id,
              ChannelName = channel.ShortIdentity,
              Value = str3,
              DeltaValue = str2
            });
          }
          catch (Exception ex)
          {
            EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_SaveModbusTCPExceptionValue, str3, channel.ShortIdentity, ExceptionHandler.ParseInnerExceptions(ex)));
          }
        }
      }
      catch (Exception ex)
      {
        EventLogger.Log(this._source.AdvancedInfo, LogLevel.Info, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_ModbusRTUExceptionValue, ExceptionHandler.ParseInnerExceptions(ex)));
        return false;
      }
      return flag;
    }
    public override bool Stop()
    {
      return true;
    }
    public ModbusRtuMediator(Source source)
      : base(source)
    {
      // A failed licence check throws, so no unlicensed RTU mediator can be created.
      if (!MediatorLicenseUtility.IsModbusRuntimeMediatorAccepted(source.Connection.ConnectionString, source.Connection.HostName, source.Connection.PortNumber, source.Connection.UserName, source.Connection.Password))
        throw new Exception(Constants.NotAuthenticatedAppMessage);
      ModbusRtuProxy.AddSerialPort(source.SerialPort.Name, source.SerialPort.BaudRate, source.SerialPort.Parity, source.SerialPort.DataBits, source.SerialPort.StopBits);
      // Channels with a positive scale address offset get their scale factor read once here,
      // before any collection. If any of these reads comes back empty, the constructor throws and
      // the mediator is never created.
      foreach (Channel channel in source.Channels.Where(c => MediatorUtility.RegisterTypeForComm(c) && RegisterUtility.GetScaleAddressOffset(c) > 0))
      {
        byte slave = !this._source.SlaveId.HasValue ? (byte) 1 : (byte) this._source.SlaveId.Value;
        int addressOffset = RegisterUtility.GetScaleAddressOffset(channel);
        int? nullable1 = RegisterUtility.GetRegisterAddress(channel.Register);
        // When the register has no address, the offset sum stays null and the channel is skipped
        // without a scale read.
        int? nullable2 = nullable1.HasValue ? new int?(addressOffset + nullable1.GetValueOrDefault()) : new int?();
        if (nullable2.HasValue)
        {
          ushort[] numArray = RegisterUtility.GetRegisterType(channel) == RegisterTypes.InputRegister ? ModbusReadUtility.ReadInputRegisters(this._source.Connection.ConnectionString, slave, (ushort) nullable2.Value, 1) : ModbusReadUtility.ReadHoldingRegisters(this._source.Connection.ConnectionString, slave, (ushort) nullable2.Value, 1);
          if (numArray == null || !numArray.Any())
            throw new Exception(string.Format(Properties.Resources.ModbusReadErrorText, this._source.Name, channel.ShortIdentity));
          // Decodes the single scale register as a signed 16-bit exponent using the register's
          // byte order, so the scale ends up as a power of ten. A raw value of 2 gives 100, and
          // 0xFFFE reads as -2, which gives 0.01.
          short num = BitConverter.ToInt16(ByteDataConvertUtility.ConvertUshortToBytes(numArray, ByteDataConvertUtility.GetByteOrder(this._source)), 0);
          channel.factor = Math.Pow(10.0, num);
        }
      }
    }
  }
}
namespace Support
{
  internal sealed class ProcessEventArgs : EventArgs
  {
    internal Process process;
    internal Exception error;
    /// <summary>
    /// Handled starts as true, so a handler has to clear it to mark the process event as unhandled.
    /// </summary>
    internal bool handled = true;
    public Process Process
    {
      get
      {
        return this.process;
      }
    }
    public Exception Error
    {
      get
      {
        return this.error;
      }
    }
    public bool Handled
    {
      get
      {
        return this.handled;
      }
      set
      {
        this.handled = value;
      }
    }
    internal ProcessEventArgs(Process process, Exception error)
    {
      this.process = process;
      this.error = error;
    }
  }
}
