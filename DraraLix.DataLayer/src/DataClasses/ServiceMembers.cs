// Members the collection service (006) reads and writes under its own names. Each one is a view over
// the mapped column that holds the same thing, or, marked "in memory", a value the service keeps
// while it runs and never stores (no column, [NotMapped]).
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Source
    {
        [NotMapped] public string Name { get { return Description; } set { Description = value; } }
        [NotMapped] public string AdvancedInfo { get { return Description; } }
        [NotMapped] public string DeviceName { get { return Tag; } }
        [NotMapped] public string Serial { get { return Tag; } }
        [NotMapped] public string ip { get { return Hostname; } }
        [NotMapped] public string Address { get { return Hostname; } }
        [NotMapped] public string DataSource { get { return Hostname; } }
        [NotMapped] public string NetworkConnection { get { return Hostname; } }
        /// <summary>Host of the device, or of the PQDIF file server for PQDIF sources.</summary>
        [NotMapped]
        public string Host
        {
            get { return string.IsNullOrEmpty(PqdifHostname) ? Hostname : PqdifHostname; }
            set { if (string.IsNullOrEmpty(PqdifHostname)) Hostname = value; else PqdifHostname = value; }
        }
        [NotMapped] public string Path { get { return PqdifPath; } }
        [NotMapped] public string ArchivingPath { get { return PqdifStoragePath; } }
        /// <summary>The connection settings of the source: the source itself (ConnectionString = its serial port).</summary>
        [NotMapped] public Source Connection { get { return this; } }
        [NotMapped] public string ConnectionString { get { return SerialPort == null ? ComPort : SerialPort.Name; } set { ComPort = value; } }
        [NotMapped] public string HostName { get { return Hostname; } }
        [NotMapped] public string UserName { get { return Username; } }
        /// <summary>The ECL summator address.</summary>
        [NotMapped] public int? CustomRegisters { get { return DeviceAddress; } }
        [NotMapped] public string NetworkConnectionProtocol { get { return Password; } }
        [NotMapped] public string Progid { get { return OpcServerName; } }
        [NotMapped] public int? port { get { return PortNumber; } }
        [NotMapped] public int? Port { get { return PortNumber; } set { PortNumber = value; } }
        [NotMapped] public int? NetworkConnectionLocalid { get { return PortNumber; } }
        [NotMapped] public int? station { get { return DeviceAddress; } }
        [NotMapped] public int? SlaveId { get { return DeviceAddress; } set { DeviceAddress = value; } }
        [NotMapped] public SourceType SourceType { get { return Type; } }
        [NotMapped] public int FilterChannelCount { get { return Channels == null ? 0 : Channels.Count; } }
        /// <summary>Minutes between two PQDIF retrievals (the interval is held in milliseconds).</summary>
        [NotMapped] public int PqdifRetrieveInterval { get { return (int)PqdifImportInterval / 60000; } }
        [NotMapped] public int PqdifListProcessFrequencySeconds { get { return (int)PqdifImportInterval / 1000; } }
        public int GetRegisterOffset() { return RegisterOffset ?? 0; }
        public ByteOrder GetByteOrder() { return ByteOrderEnum; }
        public bool IsPqdif() { return PqdifRetrieval != PqdifRetrieval.None; }
    }

    public partial class Channel
    {
        [NotMapped] public string Name { get { return ChannelName; } }
        [NotMapped] public string name { get { return ChannelName; } }
        [NotMapped] public string Alias { get { return Tag; } }
        [NotMapped] public string ShortIdentity { get { return Tag; } }
        [NotMapped] public string Physical { get { return OpcItemPath; } }
        /// <summary>The ECL function and channel name of the channel.</summary>
        [NotMapped] public string GsmConnectIndex { get { return EclFunction; } }
        [NotMapped] public string RegStepCounter { get { return ChannelName; } }
        [NotMapped] public int ChannelId { get { return Id; } }
        [NotMapped] public int Index { get { return Register; } }
        [NotMapped] public ModbusDataTypes ModbusDataType { get { return DataType; } }
        [NotMapped] public decimal? OffSet { get { return Correction; } }
        [NotMapped] public decimal? Offset { get { return Correction; } }
        [NotMapped] public double PreMultiplicationFactor { get { return UnitFactor; } }
        [NotMapped] public double factor { get { return UnitFactor; } set { UnitFactor = value; } }
        /// <summary>The channel stores the difference to its previous value.</summary>
        [NotMapped] public bool Calculated { get { return StoreDelta; } }
        [NotMapped] public int RecordingFrequencySeconds { get { return Interval; } }
        [NotMapped] public int SampleRate { get { return Interval; } }
        [NotMapped] public int BitLength { get { return NumberOfWords; } }
        /// <summary>The value last handed on for storing.</summary>
        [NotMapped] public RecordedValue LastValue { get { return LastStoredRecordedValue; } }
        [NotMapped] public RecordedValue RecordedValue { get { return LastStoredRecordedValue; } set { LastStoredRecordedValue = value; } }
        [NotMapped] public Unit Reference { get { return Unit; } }
        /// <summary>The tariff counters whose readings of 0 are filtered (the *_0_Filter channel types).</summary>
        [NotMapped] public bool Is0FilteringActive { get { return ChannelTypeValue > 1000; } }
        [NotMapped] public RecordedValue CurrentValue { get { return LastRecordedValue; } }
        [NotMapped] public ChannelTypes Type { get { return ChannelType; } }
        /// <summary>A counter channel: its total is the value to check.</summary>
        [NotMapped] public bool TotalizerActualValue { get { return ChannelType == ChannelTypes.CounterValue; } }
        /// <summary>In memory: when the channel was last read.</summary>
        [NotMapped] public DateTime LastReading { get; set; }
        /// <summary>In memory: the seconds between two reads of the channel.</summary>
        [NotMapped] public int LastReadingDeviation { get { return Interval; } }
        public int GetId() { return Id; }
        public bool IsSupported() { return IsActive; }
        public RegisterTypes GetRegisterType() { return RegisterType; }
        public int GetStartRegister() { return Register; }
        public int GetNumberRegisters() { return NumberOfWords; }
        public int GetFactorRegister() { return UnitFactorRegister; }
        public RecordedValue ToRecordedValue() { return LastRecordedValue; }

        /// <summary>A reading of 0 takes the earlier value instead.</summary>
        public void SetEarlierValueIf0(RecordedValue earlier)
        {
            double value;
            if (earlier != null && LastRecordedValue != null && double.TryParse(LastRecordedValue.Value, out value) && value == 0)
                LastRecordedValue.Value = earlier.Value;
        }

        /// <summary>The value is handed on for storing; the next one is due an interval after it.</summary>
        public void ResetNextRecordingDateAfter(RecordedValue value)
        {
            LastStoredRecordedValue = value;
            NextCollectTime = value.Timestamp.AddSeconds(Interval);
        }

        /// <summary>A value read from the device becomes the channel's last recorded value.</summary>
        public void AddRecordedValue(RecordedValue value)
        {
            LastRecordedValue = value;
        }

        /// <summary>The first read of a channel is due now.</summary>
        public static DateTime GetInitialPollingLastReadingTime(Channel channel)
        {
            return DateTime.Now.AddSeconds(-channel.Interval);
        }
    }

    public partial class RecordedValue
    {
        [NotMapped] public string SourceName { get { return SourceTag; } set { SourceTag = value; } }
        [NotMapped] public string ChannelName { get { return ChannelTag; } set { ChannelTag = value; } }
        [NotMapped] public int ChannelIndex { get { return ChannelId; } set { ChannelId = value; } }
        [NotMapped] public string UnitName { get { return Unit; } set { Unit = value; } }
        [NotMapped] public string UnitShortname { get { return Unit; } set { Unit = value; } }
        [NotMapped] public string RawValue { get { return Value; } set { Value = value; } }
        [NotMapped] public string Value1 { get { return Value; } }
        [NotMapped] public string TotalValue { get { return Value; } }
        [NotMapped] public string Raw { get { return Value; } set { Value = value; } }
        [NotMapped] public string ConvertedValue { get { return Value; } set { Value = value; } }
        [NotMapped] public DateTime UtcTimestamp { get { return Timestamp; } set { Timestamp = value; } }
        [NotMapped] public DateTime CollectedTime { get { return Timestamp; } set { Timestamp = value; } }
        [NotMapped] public DateTime SampleTime { get { return Timestamp; } set { Timestamp = value; } }
        [NotMapped] public DateTime EntryDateTime { get { return Timestamp; } set { Timestamp = value; } }
    }

    public partial class ActionLine
    {
        [NotMapped] public int Action_Type_Id { get { return (int)Type; } }
        [NotMapped] public string Param1 { get { return Recipients; } }
        [NotMapped] public string Param2 { get { return Subject; } }
        [NotMapped] public string Param3 { get { return Body; } }
        [NotMapped] public int? IpPort { get { return Port; } }
        [NotMapped] public int? Modbus_Unique_Id_Device_Address { get { return Slave; } }
        [NotMapped] public SerialPort Modbus_Unique_Id { get { return SerialPort; } }
        /// <summary>Register address to write.</summary>
        [NotMapped] public int? Param2_Int { get { return Register; } }
        /// <summary>Value to write.</summary>
        [NotMapped] public float? Param3_Float { get { return Code; } }
        /// <summary>Number of registers, or for bit writes the bit number.</summary>
        [NotMapped] public int? Param1_Int { get { return RegisterCount; } }
        [NotMapped] public int? Param4_Int { get { return RegisterCount; } }
    }

    public partial class Alarm
    {
        [NotMapped] public bool Active { get { return IsActive; } set { IsActive = value; } }
        [NotMapped] public string Condition { get { return Operator; } }
        [NotMapped] public double Limit { get { return Value; } }
        /// <summary>The alarm is named by the action it triggers.</summary>
        [NotMapped] public string Name { get { return ActionId; } }
        [NotMapped] public bool Triggered { get { return IsProcessed; } set { IsProcessed = value; } }
    }

    public partial class Command
    {
        [NotMapped] public string Name { get { return ExecuteCommand; } set { ExecuteCommand = value; } }
        [NotMapped] public DateTime Parameter5 { get { return Timestamp; } set { Timestamp = value; } }
        [NotMapped] public int ChannelId { get { int id; return int.TryParse(Param1, out id) ? id : 0; } set { Param1 = value.ToString(); } }
        [NotMapped] public string Parameter2 { get { return Param2; } set { Param2 = value; } }
        [NotMapped] public string Parameter3 { get { return Param3; } set { Param3 = value; } }
        /// <summary>The command's kind; the service runs "EXECUTE-ACTION" commands.</summary>
        [NotMapped] public CommandTypes Type { get { return ExecuteCommand == "EXECUTE-ACTION" ? CommandTypes.Execute : CommandTypes.None; } set { ExecuteCommand = value == CommandTypes.Execute ? "EXECUTE-ACTION" : null; } }
        /// <summary>The action to execute; the service reads its Id from Param1.</summary>
        [NotMapped] public int ActionId { get { int id; return int.TryParse(Param1, out id) ? id : 0; } set { Param1 = value.ToString(); } }
        /// <summary>Who queued the command.</summary>
        [NotMapped] public string Source { get { return Param2; } set { Param2 = value; } }
    }

    public partial class Action
    {
        [NotMapped] public bool IsActive { get { return Enabled; } }
    }

    public partial class Unit
    {
        [NotMapped] public string Name { get { return Abbreviation; } }
    }

    public partial class SerialPort
    {
        [NotMapped] public string ComPort { get { return Name; } }
    }
}

namespace DraraLix.DataLayer.DataClasses
{
    public partial class LogItem
    {
        /// <summary>The part of the program that wrote the entry.</summary>
        [NotMapped] public string Source { get { return Class; } set { Class = value; } }

        public string ToMessageString()
        {
            return Timestamp.ToString("yyyy-MM-dd HH:mm:ss") + " [" + Level + "][" + Category + "][" + Class + "][" + Function + "] " + Message;
        }
    }

    public partial class Recovery
    {
        [NotMapped] public int ChannelIndex { get { return ChannelId; } set { ChannelId = value; } }
        [NotMapped] public DateTime RecoverStartDatetime { get { return StartDate; } set { StartDate = value; } }
        [NotMapped] public DateTime RecoverEndDatetime { get { return EndDate; } set { EndDate = value; } }
        [NotMapped] public DateTime DateAdded { get { return Timestamp; } set { Timestamp = value; } }
    }

    public partial class ServerState
    {
        [NotMapped] public DateTime DateCreated { get { return LogDate; } set { LogDate = value; } }
        /// <summary>In memory: the same moment in UTC.</summary>
        [NotMapped] public DateTime DateUpdated { get; set; }
        [NotMapped] public string Source { get { return Hostname; } set { Hostname = value; } }
    }
}
