/*
 * Holds one configured device source as a change-notifying record, with database length and index
 * rules on its mapped properties. Its settings cover ports, addresses, register layout, power
 * quality import options and report contact fields. Most stored properties write their backing
 * field through the inherited SetProperty. Wrapper properties such as Type, ByteOrderEnum, WebUrl,
 * Icon and Image write through to the stored property they wrap, so that property's notification
 * fires as well as their own. Groups of "Selected" booleans expose one enum choice each as
 * option-style flags, all raised together whenever the enum setter's SetProperty call returns
 * true. The string indexer validates one named column, records the result in the inherited _errors
 * dictionary and so drives IsValid.
 */
using DraraLix.DataLayer.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class Source : BaseDataClass, IComparable, IDevice
    {
        /// <summary>
        /// A new source starts with empty Channels and Links collections instead of null, so code
        /// building one in memory can add to them at once. Because the collections are observable,
        /// bound lists see additions and removals.
        /// </summary>
        public Source()
        {
            Channels = new System.Collections.ObjectModel.ObservableCollection<Channel>();
            Links = new System.Collections.ObjectModel.ObservableCollection<Link>();
        }

        /// <summary>
        /// The indexer rejects an Id below zero; zero passes, so an unsaved source with the default
        /// Id is still valid on this column.
        /// </summary>
        private int _id;
        public virtual int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "Id"); }
        }

        private string _groupId;
        [StringLength(5)]
        public virtual string GroupId
        {
            get { return _groupId; }
            set { SetProperty(ref _groupId, value, "GroupId"); }
        }

        /// <summary>
        /// The SourceTagIndex database index makes Tag unique across sources, and the indexer
        /// rejects a null or empty Tag. Every saved source therefore needs a distinct, non-blank
        /// tag of at most 50 characters.
        /// </summary>
        private string _tag;
        [Index("SourceTagIndex", IsUnique = true)]
        [StringLength(50)]
        public virtual string Tag
        {
            get { return _tag; }
            set { SetProperty(ref _tag, value, "Tag"); }
        }

        private string _description;
        [StringLength(250)]
        public virtual string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, "Description"); }
        }



        /// <summary>
        /// _type is the single store behind both TypeValue and Type. The indexer rejects a
        /// TypeValue of 0, so a Type whose integer value is 0 counts as not chosen.
        /// </summary>
        private int _type;
        public virtual int TypeValue
        {
            get { return _type; }
            set
            {
                SetProperty(ref _type, value, "TypeValue");
            }
        }

        /// <summary>
        /// The getter casts the stored integer without a range check, so a TypeValue that matches
        /// no SourceType member still comes back as that number cast to the enum.
        /// </summary>
        public virtual SourceType Type
        {
            get { return (SourceType)_type; }
            set
            {
                // Equal values return early, so no notification fires. Otherwise assigning
                // TypeValue raises "TypeValue" and the next line raises "Type", which keeps views
                // bound to either property in step.
                if (TypeValue == (int)value)
                    return;
                TypeValue = (int)value;
                RaisePropertyChanged(() => Type);
            }
        }

        private string _brand;
        [StringLength(50)]
        public virtual string Brand
        {
            get { return _brand; }
            set { SetProperty(ref _brand, value, "Brand"); }
        }

        private string _model;
        [StringLength(50)]
        public virtual string Model
        {
            get { return _model; }
            set { SetProperty(ref _model, value, "Model"); }
        }

        private string _hostname;
        [StringLength(250)]
        public virtual string Hostname
        {
            get { return _hostname; }
            set { SetProperty(ref _hostname, value, "Hostname"); }
        }

        private int? _deviceAddress;
        public virtual int? DeviceAddress
        {
            get { return _deviceAddress; }
            set { SetProperty(ref _deviceAddress, value, "DeviceAddress"); }
        }

        private string _url;
        [StringLength(250)]
        public virtual string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value, "Url"); }
        }

        /// <summary>
        /// WebUrl has no field of its own and is not mapped; reads and writes go straight to Url. A
        /// write goes through Url's setter, and this setter raises nothing under the WebUrl name
        /// itself.
        /// </summary>
        [StringLength(250)]
        [NotMapped]
        public virtual string WebUrl
        {
            get { return Url; }
            set { Url = value;}
        }

        private string _opcServerName;
        [StringLength(250)]
        public virtual string OpcServerName
        {
            get { return _opcServerName; }
            set { SetProperty(ref _opcServerName, value, "OpcServerName"); }
        }

        private string _username;
        [StringLength(250)]
        public virtual string Username
        {
            get { return _username; }
            set { SetProperty(ref _username, value, "Username"); }
        }

        private string _password;
        [StringLength(250)]
        public virtual string Password
        {
            get { return _password; }
            set { SetProperty(ref _password, value, "Password"); }
        }

        /// <summary>
        /// SerialPortId pairs with the SerialPort navigation property declared further down.
        /// </summary>
        private Guid? _serialPortId;
        public virtual Guid? SerialPortId
        {
            get { return _serialPortId; }
            set { SetProperty(ref _serialPortId, value, "SerialPortId"); }
        }

        /// <summary>
        /// The serial settings from ComPort to StopBits carry [Obsolete], so code that reads or
        /// writes them gets compiler warnings. Unlike the computed properties here, they are not
        /// marked [NotMapped].
        /// </summary>
        private string _comPort;
        [StringLength(10)]
        [Obsolete]
        public virtual string ComPort
        {
            get { return _comPort; }
            set { SetProperty(ref _comPort, value, "ComPort"); }
        }

        private int? _baudRate;
        [Obsolete]
        public virtual int? BaudRate
        {
            get { return _baudRate; }
            set { SetProperty(ref _baudRate, value, "BaudRate"); }
        }

        private int? _parity;
        [Obsolete]
        public virtual int? Parity
        {
            get { return _parity; }
            set { SetProperty(ref _parity, value, "Parity"); }
        }

        private int? _dataBits;
        [Obsolete]
        public virtual int? DataBits
        {
            get { return _dataBits; }
            set { SetProperty(ref _dataBits, value, "DataBits"); }
        }

        private int? _stopBits;
        [Obsolete]
        public virtual int? StopBits
        {
            get { return _stopBits; }
            set { SetProperty(ref _stopBits, value, "StopBits"); }
        }

        private int? _portNumber;
        public virtual int? PortNumber
        {
            get { return _portNumber; }
            set { SetProperty(ref _portNumber, value, "PortNumber"); }
        }

        private int? _startAddress;
        public virtual int? StartAddress
        {
            get { return _startAddress; }
            set { SetProperty(ref _startAddress, value, "StartAddress"); }
        }

        private int? _bits;
        public virtual int? Bits
        {
            get { return _bits; }
            set { SetProperty(ref _bits, value, "Bits"); }
        }

        private int? _byteOrder;
        public virtual int? ByteOrder
        {
            get { return _byteOrder; }
            set { SetProperty(ref _byteOrder, value, "ByteOrder"); }
        }

        /// <summary>
        /// ByteOrderEnum reads a null ByteOrder as AB_CD, so an unset source behaves as that order
        /// without anything being stored. For example, a fresh source reports AB_CD while ByteOrder
        /// is still null.
        /// </summary>
        public ByteOrder ByteOrderEnum
        {
            get { return _byteOrder.HasValue ? (ByteOrder)_byteOrder : DataClasses.ByteOrder.AB_CD; }
            set
            {
                // The early return applies only when a value is already stored. While ByteOrder is
                // null, even assigning AB_CD writes it, raising "ByteOrder" and then
                // "ByteOrderEnum", so the default becomes an explicit stored value.
                if (ByteOrder != null && (int)value == (int)ByteOrder)
                    return;
                ByteOrder = (int?)value;
                RaisePropertyChanged(() => ByteOrderEnum);
            }
        }

        private int? _numberOfRegisters;
        public virtual int? NumberOfRegisters
        {
            get { return _numberOfRegisters; }
            set { SetProperty(ref _numberOfRegisters, value, "NumberOfRegisters"); }
        }

        /// <summary>
        /// IsActive is the source's own switch. IsEnabled below also requires the source's group,
        /// and that group's parent if it has one, to be active.
        /// </summary>
        private bool _isActive;
        public virtual bool IsActive
        {
            get { return _isActive; }
            set { SetProperty(ref _isActive, value, "IsActive"); }
        }

        private int? _registerOffset;
        public virtual int? RegisterOffset
        {
            get { return _registerOffset; }
            set { SetProperty(ref _registerOffset, value, "RegisterOffset"); }
        }

        /// <summary>
        /// These four flags are independent mapped booleans. For example, PowerQualityDevice and
        /// ShowInPowerQuality are stored separately, so either can be set without the other.
        /// </summary>
        private bool _powerQualityDevice;
        public bool PowerQualityDevice
        {
            get { return _powerQualityDevice; }
            set { SetProperty(ref _powerQualityDevice, value, "PowerQualityDevice"); }
        }

        private bool _showInPowerQuality;
        public bool ShowInPowerQuality
        {
            get { return _showInPowerQuality; }
            set { SetProperty(ref _showInPowerQuality, value, "ShowInPowerQuality"); }
        }

        private bool _rcmDevice;
        public bool RcmDevice
        {
            get { return _rcmDevice; }
            set { SetProperty(ref _rcmDevice, value, "RcmDevice"); }
        }

        private bool _webInterface;
        public bool WebInterface
        {
            get { return _webInterface; }
            set { SetProperty(ref _webInterface, value, "WebInterface"); }
        }

        /// <summary>
        /// IconBytes and ImageBytes are the stored form of the Icon and Image pictures; the bitmap
        /// properties below convert to and from these arrays.
        /// </summary>
        private byte[] _iconBytes;
        public virtual byte[] IconBytes
        {
            get { return _iconBytes; }
            set { SetProperty(ref _iconBytes, value, "IconBytes"); }
        }


        /// <summary>
        /// Icon is computed and not mapped. Each read decodes IconBytes again through FromBytes,
        /// and nothing is cached in this class.
        /// </summary>
        [NotMapped]
        public virtual System.Windows.Media.Imaging.BitmapImage Icon
        {
            get { return BitmapImageExtensionMethods.FromBytes(IconBytes); }
            set
            {
                // The setter encodes the bitmap as PNG and stores it in IconBytes, whose setter
                // raises "IconBytes". It then raises "Icon" so that views showing the picture
                // reload it.
                if (IconBytes == value.ToBytesAsPng())
                    return;
                IconBytes = value.ToBytesAsPng();
                RaisePropertyChanged(() => Icon);
            }
        }


        private byte[] _imageBytes;
        public virtual byte[] ImageBytes
        {
            get { return _imageBytes; }
            set { SetProperty(ref _imageBytes, value, "ImageBytes"); }
        }

        [NotMapped]
        public virtual System.Windows.Media.Imaging.BitmapImage Image
        {
            get { return BitmapImageExtensionMethods.FromBytes(ImageBytes); }
            set
            {
                // Image works like Icon: the bitmap is stored as PNG bytes in ImageBytes, then
                // "Image" is raised for views that display it.
                if (ImageBytes == value.ToBytesAsPng())
                    return;
                ImageBytes = value.ToBytesAsPng();
                RaisePropertyChanged(() => Image);
            }
        }


        /// <summary>
        /// LastEditor and LastEditDate are plain auto-properties without change notification, so
        /// bound views do not see updates made to them in code.
        /// </summary>
        public virtual string LastEditor { get; set; }
        public virtual DateTime LastEditDate { get; set; }

        private bool _isNew;
        public virtual bool IsNew
        {
            get { return _isNew; }
            set { SetProperty(ref _isNew, value, "IsNew"); }
        }

        /// <summary>
        /// IsValid counts only errors the indexer has recorded, so a new source reads as valid
        /// until its columns are checked. For example, an unchecked blank Tag does not make it
        /// false.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return _errors.Count == 0;
            }
        }

        /// <summary>
        /// IsEnabled is computed and not mapped, and it looks at most two levels up: the source,
        /// its Group and that group's ParentGroup. With source and group active and an inactive
        /// parent it returns false; with no parent at all it returns true.
        /// </summary>
        [NotMapped]
        public bool IsEnabled
        {
            get
            {
                if (!this.IsActive)
                    return false;
                // A source with no Group is never enabled, which matches the indexer's check that
                // a group is set.
                if (this.Group == null || !this.Group.IsActive)
                    return false;
                if (this.Group.ParentGroup != null && !this.Group.ParentGroup.IsActive)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Group and SerialPort are virtual navigation properties. Only Group takes part in
        /// validation and in IsEnabled.
        /// </summary>
        public virtual Group Group { get; set; }
        public virtual SerialPort SerialPort { get; set; }
        public virtual ObservableCollection<Channel> Channels { get; set; }
        public virtual ObservableCollection<Link> Links { get; set; }




        #region Power Quality
        
        /// <summary>
        /// PqdifRetrieval is the stored choice. When SetProperty returns true, all four flags below
        /// are raised, so every bound option updates, including the one that was just cleared.
        /// </summary>
        private PqdifRetrieval _pqdifRetrieval;
        public PqdifRetrieval PqdifRetrieval
        {
            get { return _pqdifRetrieval; }
            set
            {
                if (SetProperty(ref _pqdifRetrieval, value, "PqdifRetrieval"))
                {
                    RaisePropertyChanged(() => NoneSelected);
                    RaisePropertyChanged(() => WebserviceSelected);
                    RaisePropertyChanged(() => FtpSelected);
                    RaisePropertyChanged(() => HttpSelected);
                }
            }
        }

        /// <summary>
        /// Each flag's setter ignores the value it is given, so assigning either true or false
        /// selects that option. Reading returns true only when PqdifRetrieval currently holds that
        /// member.
        /// </summary>
        [NotMapped]
        public bool NoneSelected
        {
            get { return PqdifRetrieval == DataClasses.PqdifRetrieval.None; }
            set { PqdifRetrieval = DataClasses.PqdifRetrieval.None; }
        }

        [NotMapped]
        public bool WebserviceSelected
        {
            get { return PqdifRetrieval == DataClasses.PqdifRetrieval.Webservice; }
            set { PqdifRetrieval = DataClasses.PqdifRetrieval.Webservice; }
        }

        [NotMapped]
        public bool FtpSelected
        {
            get { return PqdifRetrieval == DataClasses.PqdifRetrieval.Ftp; }
            set { PqdifRetrieval = DataClasses.PqdifRetrieval.Ftp; }
        }

        [NotMapped]
        public bool HttpSelected
        {
            get { return PqdifRetrieval == DataClasses.PqdifRetrieval.Http; }
            set { PqdifRetrieval = DataClasses.PqdifRetrieval.Http; }
        }


        private string _pqdifHostname;
        [StringLength(250)]
        public virtual string PqdifHostname
        {
            get { return _pqdifHostname; }
            set { SetProperty(ref _pqdifHostname, value, "PqdifHostname"); }
        }

        private string _pqdifPath;
        [StringLength(1024)]
        public virtual string PqdifPath
        {
            get { return _pqdifPath; }
            set { SetProperty(ref _pqdifPath, value, "PqdifPath"); }
        }

        /// <summary>
        /// PqdifImportInterval follows the same pattern as PqdifRetrieval, raising its four
        /// interval flags after a change so that bound options stay in step.
        /// </summary>
        private PqdifImportInterval _pqdifImportInterval;
        public PqdifImportInterval PqdifImportInterval
        {
            get { return _pqdifImportInterval;}
            set
            {
                if (SetProperty(ref _pqdifImportInterval, value, "PqdifImportInterval"))
                {
                    RaisePropertyChanged(() => FiveMinutesSelected);
                    RaisePropertyChanged(() => OneHourSelected);
                    RaisePropertyChanged(() => ThreeHourSelected);
                    RaisePropertyChanged(() => TwentyFourHourSelected);
                }
            }
        }

        /// <summary>
        /// Assigning any value to one of these interval flags selects that interval. Reading
        /// compares against the current PqdifImportInterval.
        /// </summary>
        [NotMapped]
        public bool FiveMinutesSelected
        {
            get { return PqdifImportInterval == DataClasses.PqdifImportInterval.FiveMinutes; }
            set { PqdifImportInterval = DataClasses.PqdifImportInterval.FiveMinutes; }
        }

        [NotMapped]
        public bool OneHourSelected
        {
            get { return PqdifImportInterval == DataClasses.PqdifImportInterval.OneHour; }
            set { PqdifImportInterval = DataClasses.PqdifImportInterval.OneHour; }
        }

        [NotMapped]
        public bool ThreeHourSelected
        {
            get { return PqdifImportInterval == DataClasses.PqdifImportInterval.ThreeHour; }
            set { PqdifImportInterval = DataClasses.PqdifImportInterval.ThreeHour; }
        }

        [NotMapped]
        public bool TwentyFourHourSelected
        {
            get { return PqdifImportInterval == DataClasses.PqdifImportInterval.TwentyFourHour; }
            set { PqdifImportInterval = DataClasses.PqdifImportInterval.TwentyFourHour; }
        }

        /// <summary>
        /// PqdifStorage uses the same pattern with three flags, for no storage, disk and database.
        /// </summary>
        private PqdifStorage _pqdifStorage;
        public PqdifStorage PqdifStorage
        {
            get { return _pqdifStorage; }
            set
            {
                if (SetProperty(ref _pqdifStorage, value, "PqdifStorage"))
                {
                    RaisePropertyChanged(() => NoStorageSelected);
                    RaisePropertyChanged(() => DiskStorageSelected);
                    RaisePropertyChanged(() => DatabaseStorageSelected);
                }
            }
        }

        /// <summary>
        /// As with the other flags, assigning true or false selects this storage choice, and
        /// reading tests the current PqdifStorage.
        /// </summary>
        [NotMapped]
        public bool NoStorageSelected
        {
            get { return PqdifStorage == DataClasses.PqdifStorage.NoStorage; }
            set { PqdifStorage = DataClasses.PqdifStorage.NoStorage; }
        }

        [NotMapped]
        public bool DiskStorageSelected
        {
            get { return PqdifStorage == DataClasses.PqdifStorage.Disk; }
            set { PqdifStorage = DataClasses.PqdifStorage.Disk; }
        }

        [NotMapped]
        public bool DatabaseStorageSelected
        {
            get { return PqdifStorage == DataClasses.PqdifStorage.Database; }
            set { PqdifStorage = DataClasses.PqdifStorage.Database; }
        }

        /// <summary>
        /// PqdifStoragePath allows up to 1024 characters, the same limit as PqdifPath.
        /// </summary>
        private string _pqdifStoragePath;
        [StringLength(1024)]
        public virtual string PqdifStoragePath
        {
            get { return _pqdifStoragePath; }
            set { SetProperty(ref _pqdifStoragePath, value, "PqdifStoragePath"); }
        }

        #endregion Power Quality


        /// <summary>
        /// The customer, performed-by and survey properties below all follow one pattern. Each is a
        /// string limited to 50 characters, written through SetProperty under its own name, and not
        /// checked by the indexer.
        /// </summary>
        private string _customerCompanyName;
        [StringLength(50)]
        public string CustomerCompanyName
        {
            get
            {
                return _customerCompanyName;
            }
            set
            {
                SetProperty(ref _customerCompanyName, value, "CustomerCompanyName");
            }
        }

        private string _customerAddress1;
        [StringLength(50)]
        public string CustomerAddress1
        {
            get
            {
                return _customerAddress1;
            }
            set
            {
                SetProperty(ref _customerAddress1, value, "CustomerAddress1");
            }
        }

        private string _customerAddress2;
        [StringLength(50)]
        public string CustomerAddress2
        {
            get
            {
                return _customerAddress2;
            }
            set
            {
                SetProperty(ref _customerAddress2, value, "CustomerAddress2");
            }
        }

        private string _customerResponsible;
        [StringLength(50)]
        public string CustomerResponsible
        {
            get
            {
                return _customerResponsible;
            }
            set
            {
                SetProperty(ref _customerResponsible, value, "CustomerResponsible");
            }
        }

        private string _customerPhoneNumber;
        [StringLength(50)]
        public string CustomerPhoneNumber
        {
            get
            {
                return _customerPhoneNumber;
            }
            set
            {
                SetProperty(ref _customerPhoneNumber, value, "CustomerPhoneNumber");
            }
        }

        private string _customerEmailAddress;
        [StringLength(50)]
        public string CustomerEmailAddress
        {
            get
            {
                return _customerEmailAddress;
            }
            set
            {
                SetProperty(ref _customerEmailAddress, value, "CustomerEmailAddress");
            }
        }

        private string _performedByCompanyName;
        [StringLength(50)]
        public string PerformedByCompanyName
        {
            get
            {
                return _performedByCompanyName;
            }
            set
            {
                SetProperty(ref _performedByCompanyName, value, "PerformedByCompanyName");
            }
        }

        private string _performedByAddress1;
        [StringLength(50)]
        public string PerformedByAddress1
        {
            get
            {
                return _performedByAddress1;
            }
            set
            {
                SetProperty(ref _performedByAddress1, value, "PerformedByAddress1");
            }
        }

        private string _performedByAddress2;
        [StringLength(50)]
        public string PerformedByAddress2
        {
            get
            {
                return _performedByAddress2;
            }
            set
            {
                SetProperty(ref _performedByAddress2, value, "PerformedByAddress2");
            }
        }

        private string _performedByResponsible;
        [StringLength(50)]
        public string PerformedByResponsible
        {
            get
            {
                return _performedByResponsible;
            }
            set
            {
                SetProperty(ref _performedByResponsible, value, "PerformedByResponsible");
            }
        }

        private string _performedByPhoneNumber;
        [StringLength(50)]
        public string PerformedByPhoneNumber
        {
            get
            {
                return _performedByPhoneNumber;
            }
            set
            {
                SetProperty(ref _performedByPhoneNumber, value, "PerformedByPhoneNumber");
            }
        }

        private string _performedByEmailAddress;
        [StringLength(50)]
        public string PerformedByEmailAddress
        {
            get
            {
                return _performedByEmailAddress;
            }
            set
            {
                SetProperty(ref _performedByEmailAddress, value, "PerformedByEmailAddress");
            }
        }

        private string _surveyAddress1;
        [StringLength(50)]
        public string SurveyAddress1
        {
            get
            {
                return _surveyAddress1;
            }
            set
            {
                SetProperty(ref _surveyAddress1, value, "SurveyAddress1");
            }
        }

        private string _surveyAddress2;
        [StringLength(50)]
        public string SurveyAddress2
        {
            get
            {
                return _surveyAddress2;
            }
            set
            {
                SetProperty(ref _surveyAddress2, value, "SurveyAddress2");
            }
        }

        private string _surveyBuilding;
        [StringLength(50)]
        public string SurveyBuilding
        {
            get
            {
                return _surveyBuilding;
            }
            set
            {
                SetProperty(ref _surveyBuilding, value, "SurveyBuilding");
            }
        }

        private string _surveyFloor;
        [StringLength(50)]
        public string SurveyFloor
        {
            get
            {
                return _surveyFloor;
            }
            set
            {
                SetProperty(ref _surveyFloor, value, "SurveyFloor");
            }
        }

        private string _surveyObject;
        [StringLength(50)]
        public string SurveyObject
        {
            get
            {
                return _surveyObject;
            }
            set
            {
                SetProperty(ref _surveyObject, value, "SurveyObject");
            }
        }

        private string _surveyCircuit;
        [StringLength(50)]
        public string SurveyCircuit
        {
            get
            {
                return _surveyCircuit;
            }
            set
            {
                SetProperty(ref _surveyCircuit, value, "SurveyCircuit");
            }
        }

        private string _surveyVnb;
        [StringLength(50)]
        public string SurveyVnb
        {
            get
            {
                return _surveyVnb;
            }
            set
            {
                SetProperty(ref _surveyVnb, value, "SurveyVnb");
            }
        }

        #region Methods
        /// <summary>
        /// ToString combines Id and Tag; for example, Id 12 and Tag "Feeder" give "12: Feeder", and
        /// a null Tag gives "12: ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: {1}", Id, Tag);
        }

        /// <summary>
        /// The indexer validates one column per call. Callers pass a property name and get back an
        /// error message or null, and the outcome is kept in _errors so that IsValid and Error
        /// reflect it. Any name without a case here, including "IsActive", always passes.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string errorMessage = null;
                // Clearing the old entry first lets a corrected value drop its error. It also
                // keeps the Add below from failing on a duplicate key when the same column is
                // checked twice.
                if (_errors.ContainsKey(columnName))
                {
                    _errors.Remove(columnName);
                }

                switch (columnName)
                {
                    case "Id":
                        if (Id < 0)
                            errorMessage = Resources.ModuleStrings.sourceValidateId1;
                        break;
                    case "TypeValue":
                        if (TypeValue == 0)
                            errorMessage = Resources.ModuleStrings.sourceValidateTypeValue1;
                        break;
                    // The group requirement is checked under the "Model" column name, so a missing
                    // Group is reported beside Model. Querying "GroupId" or "Group" falls to the
                    // default case and does not test it.
                    case "Model":
                        if (Group == null)
                            errorMessage = Resources.ModuleStrings.sourceValidateGroup1;
                        break;
                    case "Tag":
                        if (String.IsNullOrEmpty(Tag))
                        {
                            errorMessage = Resources.ModuleStrings.sourceValidateTag1;
                        }
                        break;
                    case "IsActive":
                        break;
                    default:
                        break;
                }

                // A null or empty message is not stored, so a column that passes leaves no entry
                // in _errors.
                if (!String.IsNullOrEmpty(errorMessage))
                    _errors.Add(columnName, errorMessage);
                // IsValid and Error are raised on every query, even when nothing changed, because
                // the removal above or the Add may have changed the error set.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return errorMessage;
            }
        }

        #endregion


        #region IComparable Members

        /// <summary>
        /// CompareTo orders sources by Id alone, so two sources with the same Id compare as equal
        /// whatever their Tag.
        /// </summary>
        public int CompareTo(object obj)
        {
            Source source = obj as Source;
            // The cast with "as" yields null both for other types and for a null argument, so
            // either case throws ArgumentException.
            if (source != null)
            {
                return Id.CompareTo(source.Id);
            }
            else
                throw new ArgumentException("Object is not a source");
        }

        #endregion

        /// <summary>
        /// Set for a power quality device installed in a substation: its power quality menu comes
        /// first and opens on its events. It is not stored in the database, so it reads false until set.
        /// </summary>
        [NotMapped]
        public bool SubstationInstalled { get; set; }
    }
}
