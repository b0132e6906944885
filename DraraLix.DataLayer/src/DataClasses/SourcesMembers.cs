// Members the sources module (008) reads and writes under its own names. Each one is a view over the mapped
// column that holds the same thing, or, marked "in memory", a value the client keeps while it runs and never
// stores (no column, [NotMapped]).
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Media.Imaging;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Source
    {
        /// <summary>
        /// ConfigUrl and IpAddress both read Hostname; only ConfigUrl can write it.
        /// </summary>
        [NotMapped] public string ConfigUrl { get { return Hostname; } set { Hostname = value; } }
        [NotMapped] public string IpAddress { get { return Hostname; } }
        [NotMapped] public string DisplayName { get { return Description; } set { Description = value; } }
        [NotMapped] public string OpcServer { get { return OpcServerName; } set { OpcServerName = value; } }
        [NotMapped] public string AppDeviceName { get { return Brand; } set { Brand = value; } }
        [NotMapped] public string DeviceType { get { return Model; } set { Model = value; } }
        /// <summary>
        /// Read-only, as are UnitId, SourceId and TypeImage: change PortNumber, DeviceAddress, Id
        /// or Icon itself.
        /// </summary>
        [NotMapped] public int? TcpIpPort { get { return PortNumber; } }
        [NotMapped] public int? UnitId { get { return DeviceAddress; } }
        [NotMapped] public string ImportPath { get { return PqdifPath; } set { PqdifPath = value; } }
        /// <summary>
        /// ArchiveDirectory and ArchiveDir share PqdifStoragePath, so a write through either one
        /// shows in both.
        /// </summary>
        [NotMapped] public string ArchiveDirectory { get { return PqdifStoragePath; } set { PqdifStoragePath = value; } }
        [NotMapped] public string ArchiveDir { get { return PqdifStoragePath; } set { PqdifStoragePath = value; } }
        [NotMapped] public bool IsVisible { get { return IsActive; } set { IsActive = value; } }
        [NotMapped] public int SourceId { get { return Id; } }
        [NotMapped] public BitmapImage TypeImage { get { return Icon; } }
        /// <summary>The protocol of the source, named as its source type.</summary>
        [NotMapped]
        public string Protocol
        {
            // ToString gives the member name, or the number when Type holds a value no member
            // defines.
            get { return Type.ToString(); }
            // Enum.TryParse is case-sensitive here and also takes digits: a null, unknown or
            // differently cased name leaves Type unchanged with no error, while "7" sets Type to 7
            // even when no member has that value.
            set { SourceType type; if (Enum.TryParse(value, out type)) Type = type; }
        }
        /// <summary>The SmartControl central system group (the API end point): the user name field.</summary>
        [NotMapped] public string CentralSystemGroup { get { return Username; } }
        /// <summary>
        /// Explicit implementation of IDevice.Port: reachable only through an IDevice reference,
        /// and it returns the mapped SerialPort navigation property.
        /// </summary>
        SerialPort Helpers.IDevice.Port { get { return SerialPort; } }
        // in memory
        [NotMapped] public string ConfigPath { get; set; }
        /// <summary>
        /// Members from here on start at their type's default on every load and are never saved.
        /// </summary>
        [NotMapped] public string Unit { get; set; }
        [NotMapped] public int Interval { get; set; }
        [NotMapped] public int LogInterval { get; set; }
        [NotMapped] public int LogCycle { get; set; }
        [NotMapped] public int Timeout { get; set; }
        [NotMapped] public int Retries { get; set; }
        [NotMapped] public bool UsePhaseVoltageRatios { get; set; }
        [NotMapped] public bool IsDevice { get; set; }
        [NotMapped] public bool BinaryFormat { get; set; }
        [NotMapped] public bool HasInactiveContinueFlag { get; set; }
        [NotMapped] public bool UseGateway { get; set; }
        [NotMapped] public string Source1 { get; set; }
        [NotMapped] public int? RecorderSourceId { get; set; }
    }

    public partial class Channel
    {
        /// <summary>
        /// HoldingRegister and RegisterAddress both read Register; only HoldingRegister writes it.
        /// </summary>
        [NotMapped] public int HoldingRegister { get { return Register; } set { Register = value; } }
        [NotMapped] public int RegisterAddress { get { return Register; } }
        [NotMapped] public string UnitName { get { return UnitStr; } set { UnitStr = value; } }
        [NotMapped] public decimal? Gain { get { return Correction; } set { Correction = value; } }
        [NotMapped] public double Factor { get { return UnitFactor; } set { UnitFactor = value; } }
        [NotMapped] public bool Active { get { return IsActive; } set { IsActive = value; } }
        [NotMapped] public string OpcItem { get { return OpcItemPath; } set { OpcItemPath = value; } }
        // in memory
        [NotMapped] public int Number { get; set; }
        [NotMapped] public int RegisterBitIndex { get; set; }
        [NotMapped] public int Timeout { get; set; }
        [NotMapped] public bool IsVisible { get; set; }
        [NotMapped] public bool BitFlagEnabled { get; set; }
        [NotMapped] public bool IsContinueIndex { get; set; }
        [NotMapped] public int Continue { get; set; }
        [NotMapped] public ModbusDataTypes ContinueDataType { get; set; }
        /// <summary>Minutes between two readings.</summary>
        [NotMapped] public int Frequency { get { return Interval; } }
        /// <summary>
        /// True only for StatusValue; every other channel type gives false.
        /// </summary>
        public bool IsStateChannel() { return ChannelType == ChannelTypes.StatusValue; }
    }

    public partial class RecordedValue
    {
        [NotMapped] public DateTime Stamp { get { return Timestamp; } set { Timestamp = value; } }
        /// <summary>
        /// Scaled and Engeneered are the same stored Value, so writing one changes the other; no
        /// separate scaled and engineered value is kept.
        /// </summary>
        [NotMapped] public string Scaled { get { return Value; } set { Value = value; } }
        [NotMapped] public string Engeneered { get { return Value; } set { Value = value; } }
        // in memory
        [NotMapped] public DateTime Day { get; set; }
        [NotMapped] public string Comment1 { get; set; }
        [NotMapped] public string Comment2 { get; set; }
    }

    public partial class Group
    {
        [NotMapped] public string Name { get { return Description; } set { Description = value; } }
        [NotMapped] public Group Parent { get { return ParentGroup; } set { ParentGroup = value; } }
        /// <summary>
        /// A string, matching the type of ParentGroupId.
        /// </summary>
        [NotMapped] public string ParentId { get { return ParentGroupId; } set { ParentGroupId = value; } }
        /// <summary>
        /// Read-only: to give a group another collection, set SubGroups.
        /// </summary>
        [NotMapped] public System.Collections.ObjectModel.ObservableCollection<Group> Groups { get { return SubGroups; } }
        [NotMapped] public string Street { get { return Address; } set { Address = value; } }
        [NotMapped] public string Zip { get { return Zipcode; } set { Zipcode = value; } }
        [NotMapped] public double Lat { get { return Latitude; } set { Latitude = value; } }
        /// <summary>
        /// Lat and Long read and write the mapped Latitude and Longtitude columns.
        /// </summary>
        [NotMapped] public double Long { get { return Longtitude; } set { Longtitude = value; } }
        [NotMapped] public bool Visible { get { return IsActive; } set { IsActive = value; } }
        // in memory
        [NotMapped] public bool IsRedVisible { get; set; }
    }

    public partial class Alarm
    {
        // in memory
        [NotMapped] public int Priority { get; set; }
        [NotMapped] public int ChannelNumber { get; set; }
        /// <summary>
        /// Unlike Priority and ChannelNumber, this value is stored: it reads and writes ActionId.
        /// </summary>
        [NotMapped] public string AlarmGroupId { get { return ActionId; } set { ActionId = value; } }
    }

    public partial class LogItem
    {
        [NotMapped] public DateTime SessionTime { get { return Timestamp; } set { Timestamp = value; } }
        [NotMapped] public string Description { get { return Message; } set { Message = value; } }
        /// <summary>
        /// Type here is the log level, not a source or channel type.
        /// </summary>
        [NotMapped] public LogLevel Type { get { return Level; } set { Level = value; } }
    }

    public partial class SerialPort
    {
        /// <summary>
        /// Read-only over Name; a port is renamed through Name.
        /// </summary>
        [NotMapped] public string PortName { get { return Name; } }
    }
}

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Link
    {
        [NotMapped] public string Name { get { return Description; } set { Description = value; } }
        /// <summary>
        /// One field for both a local path and a web address; nothing here tells the two apart.
        /// </summary>
        [NotMapped] public string DirectoryOrUrlSource { get { return Document; } set { Document = value; } }
        /// <summary>The media type of a web link; none is stored, so a link is opened by its address.</summary>
        [NotMapped] public string MimeType { get; set; }
    }
}

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Unit
    {
        // in memory: a unit whose values are bit flags
        [NotMapped] public bool IsBitFlag { get; set; }
    }
}
