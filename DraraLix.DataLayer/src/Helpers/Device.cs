using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media.Imaging;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>
    /// Represents a device.
    /// </summary>
    public class Device : BaseDataClass, IDevice
    {

        #region [ Members ]

        // Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="Device"/> class
        /// </summary>
        public Device()
        {
            // Both lists start empty so Icon, Image, Tag and RegisterGroups can enumerate them on
            // a new device without null checks.
            DeviceImages = new List<DeviceImage>();
            Registers = new List<Register>();
        }

        // Fields
        private int m_id;
        private string m_brand;
        private string m_model;
        private string m_tag;
        private Group m_group;
        private bool m_modbusTcpSupport;
        private bool m_modbusRtuSupport;
        private bool m_opcSupport;
        private bool m_smartcontrolSupport;
        private bool m_eclSupport;
        private bool m_smartloggerSupport;
        private bool m_pqdifSupport;
        private bool m_modbusTcpSelected;
        private bool m_modbusRtuSelected;
        private bool m_opcSelected;
        private bool m_smartcontrolSelected;
        private bool m_eclSelected;
        private bool m_smartloggerSelected;
        private int m_registerOffset;
        private int? m_byteOrder;
        private string m_hostname;
        private int? m_deviceAddress;
        private string m_opcServerName;
        private SerialPort m_serialPort;
        private string m_password;
        private string m_username;
        private int? m_portNumber;
        private bool m_multipleProtocolSupport;
        private List<Register> m_registers;
        private List<DeviceImage> m_deviceImages;
        private List<RegisterGroup> m_registerGroups;
        private bool m_powerQualityDevice;
        private bool m_rcmDevice;
        private PqdifRetrieval m_pqdifRetrieval;
        private bool m_noneSelected;
        private bool m_webserviceSelected;
        private bool m_ftpSelected;
        private bool m_httpSelected;
        private string m_pqdifHostname;
        private PqdifImportInterval m_pqdifImportInterval;
        private string m_pqdifPath;
        private bool m_fiveMinutesSelected;
        private bool m_oneHourSelected;
        private bool m_threeHourSelected;
        private bool m_twentyfourHourSelected;
        private PqdifStorage m_pqdifStorage;
        private bool m_noStorageSelected;
        private bool m_diskStorageSelected;
        private bool m_databaseStorageSelected;
        private string m_pqdifStoragePath;
        private bool m_webInterface;
        private string m_webUrl;

        // Properties

        /// <summary>
        /// Gets or sets the unique ID of the Device.
        /// </summary>
        public int Id
        {
            get
            {
                return m_id;
            }
            set
            {
                SetProperty(ref m_id, value);
            }
        }

        /// <summary>
        /// Gets or sets the Brand of the Device.
        /// </summary>
        [StringLength(50)]
        public string Brand
        {
            get
            {
                return m_brand;
            }
            set
            {
                SetProperty(ref m_brand, value);
            }
        }

        /// <summary>
        /// Gets or sets the Model of the Device.
        /// </summary>
        [StringLength(50)]
        public string Model
        {
            get
            {
                return m_model;
            }
            set
            {
                SetProperty(ref m_model, value);
            }
        }

        /// <summary>
        /// Gets or sets the Tag of the Device.
        /// </summary>
        [StringLength(50)]
        public string Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                SetProperty(ref m_tag, value);

                // update measurement names when tag changes
                foreach (Register register in Registers)
                    register.MeasurementName = m_tag + "." + register.MeasurementCharacteristic + "." + register.MeasurementType;
            }
        }

        /// <summary>
        /// Gets or sets the Group of the Device.
        /// </summary>
        public Group Group
        {
            get
            {
                return m_group;
            }
            set
            {
                SetProperty(ref m_group, value);
            }
        }

        /// <summary>
        /// Gets or sets the RegisterOffset of the Device.
        /// </summary>
        public int RegisterOffset
        {
            get
            {
                return m_registerOffset;
            }
            set
            {
                SetProperty(ref m_registerOffset, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ModbusTCP is supported on the device.
        /// </summary>
        public bool ModbusTcpSupport
        {
            get
            {
                return m_modbusTcpSupport;
            }
            set
            {
                SetProperty(ref m_modbusTcpSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ModbusRTU is supported on the device.
        /// </summary>
        public bool ModbusRtuSupport
        {
            get
            {
                return m_modbusRtuSupport;
            }
            set
            {
                SetProperty(ref m_modbusRtuSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the OPC is supported on the device.
        /// </summary>
        public bool OpcSupport
        {
            get
            {
                return m_opcSupport;
            }
            set
            {
                SetProperty(ref m_opcSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the Smartcontrol is supported on the device.
        /// </summary>
        public bool SmartcontrolSupport
        {
            get
            {
                return m_smartcontrolSupport;
            }
            set
            {
                SetProperty(ref m_smartcontrolSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ECL is supported on the device.
        /// </summary>
        public bool EclSupport
        {
            get
            {
                return m_eclSupport;
            }
            set
            {
                SetProperty(ref m_eclSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the SmartLogger is supported on the device.
        /// </summary>
        public bool SmartLoggerSupport
        {
            get
            {
                return m_smartloggerSupport;
            }
            set
            {
                SetProperty(ref m_smartloggerSupport, value);
            }
        }

        /// <summary>
        /// True when the device offers PQDIF file import. Unlike the other support flags it is not
        /// used by SourceType or CommunicationSettingsValid.
        /// </summary>
        public bool PqdifSupport
        {
            get
            {
                return m_pqdifSupport;
            }
            set
            {
                SetProperty(ref m_pqdifSupport, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ModbusTCP is selected on the device.
        /// </summary>
        public bool ModbusTcpSelected
        {
            get
            {
                return m_modbusTcpSelected;
            }
            set
            {
                SetProperty(ref m_modbusTcpSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ModbusRTU is selected on the device.
        /// </summary>
        public bool ModbusRtuSelected
        {
            get
            {
                return m_modbusRtuSelected;
            }
            set
            {
                SetProperty(ref m_modbusRtuSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the OPC is selected on the device.
        /// </summary>
        public bool OpcSelected
        {
            get
            {
                return m_opcSelected;
            }
            set
            {
                SetProperty(ref m_opcSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the Smartcontrol is selected on the device.
        /// </summary>
        public bool SmartcontrolSelected
        {
            get
            {
                return m_smartcontrolSelected;
            }
            set
            {
                SetProperty(ref m_smartcontrolSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the ECL is selected on the device.
        /// </summary>
        public bool EclSelected
        {
            get
            {
                return m_eclSelected;
            }
            set
            {
                SetProperty(ref m_eclSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value if the SmartLogger is selected on the device.
        /// </summary>
        public bool SmartLoggerSelected
        {
            get
            {
                return m_smartloggerSelected;
            }
            set
            {
                SetProperty(ref m_smartloggerSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the ByteOrder of the Device.
        /// </summary>
        public int? ByteOrder
        {
            get
            {
                return m_byteOrder;
            }
            set
            {
                SetProperty(ref m_byteOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets the Hostname of the Device.
        /// </summary>
        [StringLength(250)]
        public string Hostname
        {
            get
            {
                return m_hostname;
            }
            set
            {
                SetProperty(ref m_hostname, value);
            }
        }

        /// <summary>
        /// Gets or sets the DeviceAddress of the Device.
        /// </summary>
        public virtual int? DeviceAddress
        {
            get
            {
                return m_deviceAddress;
            }
            set
            {
                SetProperty(ref m_deviceAddress, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the OPC-Server.
        /// </summary>
        [StringLength(250)]
        public string OpcServerName
        {
            get
            {
                return m_opcServerName;
            }
            set
            {
                SetProperty(ref m_opcServerName, value);
            }
        }

        /// <summary>
        /// Checked by the ModbusRTU and ECL rules in CommunicationSettingsValid, which need only a
        /// non-null port.
        /// </summary>
        public SerialPort SerialPort
        {
            get
            {
                return m_serialPort;
            }
            set
            {
                SetProperty(ref m_serialPort, value);
            }
        }

        /// <summary>
        /// Required to be greater than zero by the ModbusTCP, Smartcontrol and SmartLogger rules in
        /// CommunicationSettingsValid.
        /// </summary>
        public int? PortNumber
        {
            get
            {
                return m_portNumber;
            }
            set
            {
                SetProperty(ref m_portNumber, value);
            }
        }

        [StringLength(250)]
        public string Username
        {
            get
            {
                return m_username;
            }
            set
            {
                SetProperty(ref m_username, value);
            }
        }

        [StringLength(250)]
        public string Password
        {
            get
            {
                return m_password;
            }
            set
            {
                SetProperty(ref m_password, value);
            }
        }

        public bool PowerQualityDevice
        {
            get
            {
                return m_powerQualityDevice;
            }
            set
            {
                SetProperty(ref m_powerQualityDevice, value);
            }
        }

        public bool RcmDevice
        {
            get
            {
                return m_rcmDevice;
            }
            set
            {
                SetProperty(ref m_rcmDevice, value);
            }
        }

        public PqdifRetrieval PqdifRetrieval
        {
            get
            {
                return m_pqdifRetrieval;
            }
            set
            {
                SetProperty(ref m_pqdifRetrieval, value);
            }
        }

        public bool NoneSelected
        {
            get
            {
                return m_noneSelected;
            }
            set
            {
                // Radio-style flag: only turning it on sets PqdifRetrieval. Turning it off leaves
                // PqdifRetrieval and the other retrieval flags unchanged, so keeping the flags
                // mutually exclusive relies on the caller.
                if (SetProperty(ref m_noneSelected, value))
                {
                    if (value)
                        PqdifRetrieval = PqdifRetrieval.None;
                }
            }
        }

        public bool WebserviceSelected
        {
            get
            {
                return m_webserviceSelected;
            }
            set
            {
                // Sets the retrieval mode to Webservice only when the flag changes to true.
                if (SetProperty(ref m_webserviceSelected, value))
                {
                    if (value)
                        PqdifRetrieval = PqdifRetrieval.Webservice;
                }
            }
        }

        public bool FtpSelected
        {
            get
            {
                return m_ftpSelected;
            }
            set
            {
                // Sets the retrieval mode to Ftp only when the flag changes to true.
                if (SetProperty(ref m_ftpSelected, value))
                {
                    if (value)
                        PqdifRetrieval = PqdifRetrieval.Ftp;
                }
            }
        }

        public bool HttpSelected
        {
            get
            {
                return m_httpSelected;
            }
            set
            {
                // Sets the retrieval mode to Http only when the flag changes to true.
                if (SetProperty(ref m_httpSelected, value))
                {
                    if (value)
                        PqdifRetrieval = PqdifRetrieval.Http;
                }
            }
        }

        [StringLength(250)]
        public string PqdifHostname
        {
            get
            {
                return m_pqdifHostname;
            }
            set
            {
                SetProperty(ref m_pqdifHostname, value);
            }
        }

        [StringLength(1024)]
        public string PqdifPath
        {
            get
            {
                return m_pqdifPath;
            }
            set
            {
                SetProperty(ref m_pqdifPath, value);
            }
        }

        public PqdifImportInterval PqdifImportInterval
        {
            get
            {
                return m_pqdifImportInterval;
            }
            set
            {
                SetProperty(ref m_pqdifImportInterval, value);
            }
        }

        public bool FiveMinutesSelected
        {
            get
            {
                return m_fiveMinutesSelected;
            }
            set
            {
                // Like the retrieval and storage flags, only turning this flag on sets the
                // interval to FiveMinutes.
                if (SetProperty(ref m_fiveMinutesSelected, value) && value)
                    PqdifImportInterval = PqdifImportInterval.FiveMinutes;
            }
        }

        public bool OneHourSelected
        {
            get
            {
                return m_oneHourSelected;
            }
            set
            {
                // Only turning this flag on sets the interval to OneHour.
                if (SetProperty(ref m_oneHourSelected, value) && value)
                    PqdifImportInterval = PqdifImportInterval.OneHour;
            }
        }

        public bool ThreeHourSelected
        {
            get
            {
                return m_threeHourSelected;
            }
            set
            {
                // Only turning this flag on sets the interval to ThreeHour.
                if (SetProperty(ref m_threeHourSelected, value) && value)
                    PqdifImportInterval = PqdifImportInterval.ThreeHour;
            }
        }

        public bool TwentyFourHourSelected
        {
            get
            {
                return m_twentyfourHourSelected;
            }
            set
            {
                // Only turning this flag on sets the interval to TwentyFourHour.
                if (SetProperty(ref m_twentyfourHourSelected, value) && value)
                    PqdifImportInterval = PqdifImportInterval.TwentyFourHour;
            }
        }

        public PqdifStorage PqdifStorage
        {
            get
            {
                return m_pqdifStorage;
            }
            set
            {
                SetProperty(ref m_pqdifStorage, value);
            }
        }

        public bool NoStorageSelected
        {
            get
            {
                return m_noStorageSelected;
            }
            set
            {
                if (SetProperty(ref m_noStorageSelected, value))
                {
                    // Reads the field after SetProperty has stored it, so this is the new value;
                    // storage is switched only when the flag turns on.
                    if (m_noStorageSelected)
                        PqdifStorage = PqdifStorage.NoStorage;
                }
            }
        }

        public bool DiskStorageSelected
        {
            get
            {
                return m_diskStorageSelected;
            }
            set
            {
                if (SetProperty(ref m_diskStorageSelected, value))
                {
                    // Storage becomes Disk only when this flag turns on; clearing it leaves
                    // PqdifStorage unchanged.
                    if (m_diskStorageSelected)
                        PqdifStorage = PqdifStorage.Disk;
                }
            }
        }

        public bool DatabaseStorageSelected
        {
            get
            {
                return m_databaseStorageSelected;
            }
            set
            {
                if (SetProperty(ref m_databaseStorageSelected, value))
                {
                    // Storage becomes Database only when this flag turns on; clearing it leaves
                    // PqdifStorage unchanged.
                    if (m_databaseStorageSelected)
                        PqdifStorage = PqdifStorage.Database;
                }
            }
        }

        [StringLength(1024)]
        public string PqdifStoragePath
        {
            get
            {
                return m_pqdifStoragePath;
            }
            set
            {
                SetProperty(ref m_pqdifStoragePath, value);
            }
        }

        public bool WebInterface
        {
            get
            {
                return m_webInterface;
            }
            set
            {
                SetProperty(ref m_webInterface, value);
            }
        }

        [StringLength(250)]
        public string WebUrl
        {
            get
            {
                return m_webUrl;
            }
            set
            {
                SetProperty(ref m_webUrl, value);
            }
        }

        /// <summary>
        /// Gets the icon of the device.
        /// </summary>
        public BitmapImage Icon
        {
            get
            {
                DeviceImage deviceImage;
                // Returns null both when the list is empty and when no entry has type "Icon"; when
                // several do, the first one is used.
                if (!DeviceImages.Any())
                    return null;

                deviceImage = DeviceImages.FirstOrDefault(i => i.Type == "Icon");

                if (deviceImage == null)
                    return null;

                return deviceImage.Image;
            }
        }

        /// <summary>
        /// Gets the image of the device.
        /// </summary>
        public BitmapImage Image
        {
            get
            {
                DeviceImage deviceImage;
                // Same lookup as Icon but for type "Image"; the type strings must match exactly,
                // case included.
                if (!DeviceImages.Any())
                    return null;

                deviceImage = DeviceImages.FirstOrDefault(i => i.Type == "Image");

                if (deviceImage == null)
                    return null;

                return deviceImage.Image;
            }
        }

        /// <summary>
        /// Tirggers when icon and image are changed in order to update UI
        /// </summary>
        public List<DeviceImage> DeviceImages
        {
            get
            {
                return m_deviceImages;
            }
            set
            {
                // Icon and Image are computed from this list and have no setters, so their change
                // events must be raised here for bound views to refresh. Changes made inside the
                // existing list, rather than by replacing it, raise nothing.
                SetProperty(ref m_deviceImages, value);
                RaisePropertyChanged(() => Icon);
                RaisePropertyChanged(() => Image);
            }
        }

        /// <summary>
        /// Gets or sets all Registers of the Device.
        /// </summary>
        public List<Register> Registers
        {
            get
            {
                return m_registers;
            }
            set
            {
                SetProperty(ref m_registers, value);
            }
        }

        /// <summary>
        /// Gets the grouped List of Registers of the Device.
        /// </summary>
        public List<RegisterGroup> RegisterGroups
        {
            get
            {
                // Groups are built once and cached; adding or removing registers later does not
                // rebuild them until the cache is cleared through the setter, for example by
                // assigning null. With no registers the cache stays null and null is returned.
                if (m_registerGroups == null)
                {
                    if (Registers.Any())
                    {
                        // One group per distinct register Name. Tag is taken from the first
                        // register of that name, so registers sharing a name but carrying
                        // different tags show only the first tag.
                        m_registerGroups = (from r in Registers
                                            group r by r.Group
                                                into groups
                                            select new RegisterGroup(this)
                                            {
                                                Group = groups.First().Group,
                                                Tag = groups.First().Tag
                                            }).ToList();

                        // Refresh associated registers of every group
                        foreach (RegisterGroup registerGroup in m_registerGroups)
                        {
                            List<Register> allGroupRegisters = Registers.Where(r => r.Group == registerGroup.Group).ToList();
                            // Counts every register with this name, active or not; e.g. three
                            // registers named alike, one active, give a count of 3.
                            registerGroup.Count = Registers.Count(r => r.Group == registerGroup.Group);
                            List<Register> allActiveRegisters = Registers.Where(r => r.Group == registerGroup.Group && r.IsSelected).ToList();

                            // A group is enabled only when none of its registers are active; a
                            // single active register disables the whole group. allGroupRegisters
                            // is never empty here because every group came from at least one
                            // register.
                            if (allGroupRegisters.Any() && !allActiveRegisters.Any())
                            {
                                registerGroup.Tag = allGroupRegisters[0].Tag;
                                registerGroup.EnableGroup = true;
                            }
                            else
                            {
                                registerGroup.EnableGroup = false;
                            }
                        }
                    }
                }

                return m_registerGroups;
            }
            set
            {
                // Assigned directly instead of through SetProperty, so the change event fires even
                // when the same list is set again.
                m_registerGroups = value;
                RaisePropertyChanged(() => RegisterGroups);
            }
        }

        /// <summary>
        /// Gets or sets a boolean value wether the device supports multiple protocols.
        /// </summary>
        public bool MultipleProtocolSupport
        {
            get
            {
                return m_multipleProtocolSupport;
            }
            set
            {
                SetProperty(ref m_multipleProtocolSupport, value);
            }
        }

        /// <summary>
        /// Gets the source type if determinable otherwise ExternalDevice.
        /// </summary>
        public SourceType SourceType
        {
            get
            {
                // Order decides the result when several support flags are true: the first one in
                // this sequence wins, e.g. a device with both ModbusRtuSupport and OpcSupport
                // reports ModbusRtu. Selected flags are not consulted here.
                if (ModbusTcpSupport)
                    return SourceType.ModbusTcp;

                if (ModbusRtuSupport)
                    return SourceType.ModbusRtu;

                if (OpcSupport)
                    return SourceType.Opc;

                if (SmartcontrolSupport)
                    return SourceType.Smartcontrol;

                if (EclSupport)
                    return SourceType.Ecl;

                if (SmartLoggerSupport)
                    return SourceType.SmartLogger;

                // Checked only after every support flag is false, so a device supporting any
                // protocol is never reported as virtual even if its tag carries the marker. A null
                // Tag is reported as ExternalDevice.
                if (Tag != null && Tag.Contains("_VIRTUAL_DEVICE_FOR_SPECIAL_OPERATIONS_"))
                    return SourceType.VirtualDevice;

                return SourceType.ExternalDevice;
            }
        }

        /// <summary>
        /// Computed from other properties and not stored as a column.
        /// </summary>
        [NotMapped]
        public bool IsExternalDevice
        {
            get
            {
                // Unlike SourceType, this also takes PqdifSupport into account and needs an empty
                // or null register list. A device with no protocol but with registers is therefore
                // not external here, though SourceType may still report ExternalDevice.
                if (!ModbusTcpSupport &&
                    !ModbusRtuSupport &&
                    !OpcSupport &&
                    !SmartcontrolSupport &&
                    !EclSupport &&
                    !SmartLoggerSupport &&
                    !PqdifSupport &&
                    (Registers == null ||
                    Registers.Count == 0))
                {
                    return true;
                }

                return false;
            }
        }

        public bool CommunicationSettingsValid
        {
            get
            {
                // Each rule checks a support flag, not the matching Selected flag, and any one
                // satisfied rule makes the whole device valid. DeviceAddress > 0 and PortNumber >
                // 0 are false when the value is null, so an unset address or port fails the check.
                if (ModbusTcpSupport && !string.IsNullOrEmpty(Hostname) && DeviceAddress > 0 && PortNumber > 0)
                    return true;

                if (ModbusRtuSupport && SerialPort != null && DeviceAddress > 0)
                    return true;

                if (OpcSupport && !string.IsNullOrEmpty(Hostname) && !string.IsNullOrEmpty(OpcServerName))
                    return true;

                if (SmartcontrolSupport && !string.IsNullOrEmpty(Hostname) && PortNumber > 0)
                    return true;

                // ECL needs both a serial port and a hostname before it counts as complete.
                if (EclSupport && SerialPort != null && !string.IsNullOrEmpty(Hostname))
                    return true;

                // Password is not checked; only the user name, host and port must be present.
                if (SmartLoggerSupport && !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Hostname) && PortNumber > 0)
                    return true;

                // Reached when no supported protocol has complete settings, including devices with
                // no support flags at all, such as PQDIF-only devices.
                return false;
            }
        }
        #endregion

        #region [ Methods ]


        /// <summary>
        /// Error Message.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public override string this[string columnName]
        {
            get
            {
                // No column ever reports a validation error, so the StringLength limits are not
                // surfaced through this indexer.
                return null;
            }
        }

        #endregion

        #region [ Members the sources module (008) names ]
        // Views over the members above under the names the source wizard and the connection tests use;
        // the values read from a device file (*.devicex) that have no member above are kept here.
        public string AppDeviceName { get { return Brand; } set { Brand = value; } }
        public string DeviceType { get { return Model; } set { Model = value; } }
        public string IpAddress { get { return Hostname; } set { Hostname = value; } }
        public int? TcpIpPort { get { return PortNumber; } set { PortNumber = value; } }
        public int? UnitId { get { return DeviceAddress; } set { DeviceAddress = value; } }
        public int? SlaveId { get { return DeviceAddress; } set { DeviceAddress = value; } }
        public SerialPort Port { get { return SerialPort; } set { SerialPort = value; } }
        public string OpcServer { get { return OpcServerName; } set { OpcServerName = value; } }
        public bool SupportsModbusTcp { get { return ModbusTcpSupport; } set { ModbusTcpSupport = value; } }
        public bool SupportsModbusRtu { get { return ModbusRtuSupport; } set { ModbusRtuSupport = value; } }
        public bool SupportsOpc { get { return OpcSupport; } set { OpcSupport = value; } }
        /// <summary>The device's web portal (SmartLogger).</summary>
        public bool SupportsWeb { get { return SmartLoggerSupport; } set { SmartLoggerSupport = value; } }
        /// <summary>The serial gateway (ECL).</summary>
        public bool SupportsSerialGateway { get { return EclSupport; } set { EclSupport = value; } }
        /// <summary>The controller API (SmartControl), reached at an end point.</summary>
        public bool SupportsApi { get { return SmartcontrolSupport; } set { SmartcontrolSupport = value; } }
        public bool UseModbusTcp { get { return ModbusTcpSelected; } set { ModbusTcpSelected = value; } }
        public bool UseModbusRtu { get { return ModbusRtuSelected; } set { ModbusRtuSelected = value; } }
        public bool UseOpc { get { return OpcSelected; } set { OpcSelected = value; } }
        public bool UseWeb { get { return SmartLoggerSelected; } set { SmartLoggerSelected = value; } }
        public bool UseSerialGateway { get { return EclSelected; } set { EclSelected = value; } }
        public bool UseApi { get { return SmartcontrolSelected; } set { SmartcontrolSelected = value; } }
        public bool HasMultipleProtocols { get { return MultipleProtocolSupport; } set { MultipleProtocolSupport = value; } }
        /// <summary>A device whose values are entered by hand: it supports no protocol.</summary>
        public bool IsManual { get { return IsExternalDevice; } }
        public PqdifRetrieval UsePqdifFile { get { return PqdifRetrieval; } set { PqdifRetrieval = value; } }
        public PqdifImportInterval PqdifImport { get { return PqdifImportInterval; } set { PqdifImportInterval = value; } }
        public string PqdifLocalPath { get { return PqdifStoragePath; } set { PqdifStoragePath = value; } }
        public string ImportPath { get { return PqdifPath; } set { PqdifPath = value; } }
        public string ConnectionString { get { return SerialPort == null ? null : SerialPort.Name; } }
        public SourceType Type { get { return SourceType; } }
        /// <summary>The protocol of the device, named as its source type.</summary>
        public string Protocol { get { return SourceType.ToString(); } }
        public string Name { get { return Tag; } }
        public string Description { get; set; }
        /// <summary>The SmartControl central system group (the API end point).</summary>
        public string Endpoint { get; set; }
        public string CentralSystemGroup { get { return Endpoint; } }
        public bool CanExport { get; set; }
        public bool CanTestConnection { get; set; }
        public string ExportApplication { get; set; }
        public bool HasNote { get; set; }
        public bool NoPrimaryRms { get; set; }
        public bool NoPrimaryRxTx { get; set; }
        public bool NoInitFile { get; set; }
        public bool NoManufacturer { get; set; }
        public bool NoRetrievalType { get; set; }
        public bool PqdifImportSwitch { get; set; }
        /// <summary>The group the wizard adds channels to; 0 for a new device.</summary>
        public int SelectedGroupId { get; set; }
        public string ConfigPath { get; set; }
        public string Unit { get; set; }
        public int Interval { get; set; }
        public int Timeout { get; set; }
        public int Retries { get; set; }
        public int Cycle { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDevice { get; set; }
        public bool UsePhaseVoltageRatios { get; set; }
        public bool BinaryFormat { get; set; }
        public string Source { get; set; }
        public Source Recorder { get; set; }
        public bool Pqdif { get; set; }
        public bool Hourlies { get; set; }
        public bool Dailies { get; set; }
        public bool Monthlies { get; set; }

        /// <summary>The wizard edits this device for the source with the given tag.</summary>
        public void SetSelectedDevice(string tag)
        {
            Tag = tag;
        }
        #endregion
    }
}
