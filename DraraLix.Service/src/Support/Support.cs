/*
 * Defines two event-argument carriers and two mediators that poll a source's channels and turn
 * each reading into a recorded value. Each mediator's Receive takes one timestamp for the whole
 * pass (local time, or UTC when the AllInOne setting is on), walks the channels until Stopping()
 * reports true, converts the raw reading with a unit derived from the channel's unit string, and
 * passes the result to channel.AddRecordedValue. Both constructors first run a runtime acceptance
 * check against the source's connection details; the Modbus RTU one also registers the serial port
 * and reads scale exponents into channel factors before Receive is ever called. Stop does no work
 * in either mediator.
 */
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
  /// <summary>
  /// Pairs a dictionary of string values with an exception; the fields are internal and reach
  /// outside callers only through read-only properties.
  /// </summary>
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
    /// <summary>
    /// Set only in the constructor when the machine-level environment variable matches; it gates
    /// the extra trace line written on a failed acceptance check.
    /// </summary>
    private readonly bool _traceEnabled = false;
    /// <summary>
    /// Always returns true, even when no channel yielded a value; channels whose ECL string or
    /// converted value is null are skipped without logging, and a failed save is logged per channel
    /// so the loop keeps going.
    /// </summary>
    public override bool Receive(List<Channel> channelsToCollect)
    {
      DateTime dateTime;
      // One timestamp is shared by every channel in the pass, so readings taken in the same pass
      // carry the same entry time.
      dateTime = !App._settingsManager.AppSettings.AllInOne ? DateTime.Now : DateTime.Now.ToUniversalTime();
      foreach (Channel channel in channelsToCollect)
      {
        if (this.Stopping())
          break;
        string eclString = EclUtility.BuildEclString(this._source.Connection.ConnectionString, this._source.CustomRegisters, channel.GsmConnectIndex, channel.RegStepCounter);
        if (eclString != null)
        {
          // A null or empty unit string falls back to NoUnit instead of being looked up.
          string unit = string.IsNullOrEmpty(channel.UnitStr) ? DefaultUnits.NoUnit : RegisterUtility.GetUnitName(channel.UnitStr);
          string delta;
          string value = EclUtility.ConvertResult(eclString, channel, this._convSep1, this._convSep2, unit, out delta);
          if (value != null)
          {
            try
            {
              channel.AddRecordedValue(new RecordedValue()
              {
                EntryDateTime = dateTime,
                UnitShortname = unit,
                SourceId = channel.SourceId,
                SourceName = this._source.Tag,
                ChannelId = channel.Id,
                ChannelName = channel.ShortIdentity,
                Value = value,
                DeltaValue = delta
              });
            }
            catch (Exception ex)
            {
              EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_SaveModbusTCPExceptionValue, value, channel.ShortIdentity, ExceptionHandler.ParseInnerExceptions(ex)));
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
      // Read from machine scope, and lower-cased before comparison, so the match ignores case.
      string environmentVariable = Environment.GetEnvironmentVariable(Constants.EnvironmentVariableDraraLixService, EnvironmentVariableTarget.Machine);
      if (environmentVariable != null && environmentVariable.ToLower() == Constants.OfflineLogEnabled)
      {
        AppTrace.Trace(Constants.APP_TraceOpening);
        this._traceEnabled = true;
      }
      // On acceptance the constructor returns early; on rejection it logs a fatal error (and
      // traces it if enabled) but still finishes, so the mediator is created either way.
      if (MediatorLicenseUtility.IsEclRuntimeMediatorAccepted(source.Connection.ConnectionString, source.Connection.HostName, source.Connection.PortNumber, source.Connection.UserName, source.Connection.Password))
        return;
      if (this._traceEnabled)
        AppTrace.Trace(string.Format(Constants.RuntimeMediatorFailTrace, source.Name));
      EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, Constants.NotAuthenticatedAppMessage);
    }
  }
  internal sealed class ModbusRtuMediator : Mediator
  {
    /// <summary>
    /// Returns true only if at least one channel produced a non-null value; any exception escaping
    /// the per-channel save block aborts the remaining channels and returns false.
    /// </summary>
    public override bool Receive(List<Channel> channelsToCollect)
    {
      bool flag = false;
      DateTime dateTime;
      try
      {
        dateTime = !App._settingsManager.AppSettings.AllInOne ? DateTime.Now : DateTime.Now.ToUniversalTime();
        foreach (Channel channel in channelsToCollect)
        {
          if (this.Stopping())
            break;
          // Slave id defaults to 1 when unset; the byte cast keeps only the low eight bits of
          // larger values.
          byte slave = !this._source.SlaveId.HasValue ? (byte) 1 : (byte) this._source.SlaveId.Value;
          bool[] bits = null;
          ushort[] registers = null;
          switch (RegisterUtility.GetRegisterType(channel))
          {
            case RegisterTypes.Coil:
              // Every read starts at the channel's address offset plus its register address and
              // uses BitLength as the count; a null register address makes .Value throw, which the
              // outer catch turns into a false result.
              bits = ModbusReadUtility.ReadDiscreteInputs(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.InputRegister:
              registers = ModbusReadUtility.ReadInputRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.HoldingRegister:
              registers = ModbusReadUtility.ReadHoldingRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength);
              break;
            case RegisterTypes.HoldingRegisterSingleBit:
              bits = ModbusReadUtility.ReadHoldingExtRegisters(this._source.Connection.ConnectionString, slave, (ushort) (RegisterUtility.GetAddressOffset(channel) + RegisterUtility.GetRegisterAddress(channel.Register)).Value, (ushort) channel.BitLength, ByteDataConvertUtility.GetByteOrder(this._source));
              break;
          }
          string delta;
          string value;
          string unit;
          // The returned array must hold exactly BitLength items; for example BitLength 2 with one
          // register returned is logged and skipped. Register types outside the four cases leave
          // both arrays null and land in the same branch.
          if (bits != null && bits.Count() == channel.BitLength || registers != null && registers.Count() == channel.BitLength)
          {
            if (string.IsNullOrEmpty(channel.UnitStr))
            {
              unit = DefaultUnits.NoUnit;
            }
            else
            {
              unit = RegisterUtility.GetUnitName(channel.UnitStr);
            }
            // Bit types convert only the first bit, via its "True"/"False" text; register types
            // pass the whole array to ConvertInt16Channel.
            value = RegisterUtility.GetRegisterType(channel) == RegisterTypes.Coil || RegisterUtility.GetRegisterType(channel) == RegisterTypes.HoldingRegisterSingleBit ? EclUtility.ConvertResult(bits[0].ToString(), channel, this._convSep1, this._convSep2, unit, out delta) : ModbusRtuUtility.ConvertInt16Channel(registers, channel, this._convSep1, this._convSep2, unit, out delta);
            // A null conversion skips the channel silently and leaves the success flag unchanged.
            if (value == null)
              continue;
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
              UnitShortname = unit,
              SourceId = channel.SourceId,
              SourceName = this._source.Tag,
              ChannelId = channel.Id,
              ChannelName = channel.ShortIdentity,
              Value = value,
              DeltaValue = delta
            });
          }
          catch (Exception ex)
          {
            EventLogger.Log(this._source.AdvancedInfo, LogLevel.FatalError, LogCategory.System, this.ClassNameLogText, string.Format(Properties.Resources.Info_SaveModbusTCPExceptionValue, value, channel.ShortIdentity, ExceptionHandler.ParseInnerExceptions(ex)));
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
      // Unlike the ECL mediator, a rejected check throws, so no instance is created.
      if (!MediatorLicenseUtility.IsModbusRuntimeMediatorAccepted(source.Connection.ConnectionString, source.Connection.HostName, source.Connection.PortNumber, source.Connection.UserName, source.Connection.Password))
        throw new Exception(Constants.NotAuthenticatedAppMessage);
      // Registered before the scale reads below, which are the first reads this constructor makes
      // on the connection.
      ModbusRtuProxy.AddSerialPort(source.SerialPort.Name, source.SerialPort.BaudRate, source.SerialPort.Parity, source.SerialPort.DataBits, source.SerialPort.StopBits);
      // Only channels with a register type usable for communication and a positive scale offset
      // get a factor read here.
      foreach (Channel channel in source.Channels.Where(c => MediatorUtility.RegisterTypeForComm(c) && RegisterUtility.GetScaleAddressOffset(c) > 0))
      {
        byte slave = !this._source.SlaveId.HasValue ? (byte) 1 : (byte) this._source.SlaveId.Value;
        int addressOffset = RegisterUtility.GetScaleAddressOffset(channel);
        int? registerAddress = RegisterUtility.GetRegisterAddress(channel.Register);
        // The scale register sits at register address plus scale offset, e.g. register 100 with
        // offset 2 reads 102; a null register address skips the channel.
        int? scaleAddress = registerAddress.HasValue ? new int?(addressOffset + registerAddress.GetValueOrDefault()) : new int?();
        if (scaleAddress.HasValue)
        {
          // Reads a single register: input-register channels read input registers, every other
          // type reads holding registers.
          ushort[] registers = RegisterUtility.GetRegisterType(channel) == RegisterTypes.InputRegister ? ModbusReadUtility.ReadInputRegisters(this._source.Connection.ConnectionString, slave, (ushort) scaleAddress.Value, 1) : ModbusReadUtility.ReadHoldingRegisters(this._source.Connection.ConnectionString, slave, (ushort) scaleAddress.Value, 1);
          if (registers == null || !registers.Any())
            throw new Exception(string.Format(Properties.Resources.ModbusReadErrorText, this._source.Name, channel.ShortIdentity));
          // The register is taken as a signed 16-bit exponent in the source's byte order, and the
          // factor becomes ten to that power, so an exponent of -2 gives a factor of 0.01.
          short exponent = BitConverter.ToInt16(ByteDataConvertUtility.ConvertUshortToBytes(registers, ByteDataConvertUtility.GetByteOrder(this._source)), 0);
          channel.factor = Math.Pow(10.0, exponent);
        }
      }
    }
  }
}
namespace Support
{
  /// <summary>
  /// Pairs a process with an exception; Handled is the only settable property, so an event handler
  /// can change it to report the outcome back to the raiser.
  /// </summary>
  internal sealed class ProcessEventArgs : EventArgs
  {
    internal Process process;
    internal Exception error;
    /// <summary>
    /// Starts true, so the event counts as handled unless a handler sets it to false.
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
