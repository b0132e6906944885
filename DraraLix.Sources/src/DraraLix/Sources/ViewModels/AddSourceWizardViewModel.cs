/*
 * Runs a multi-step wizard that adds a measurement source, or adds channels to an existing one.
 * LoadDevices reads device definitions from XML files and drops those the product license does not
 * allow; the user then picks a device and moves through screens for the name, PQDIF retrieval and
 * storage, protocol choice, protocol connection settings, and the final steps. Each screen has a
 * StepNVisible flag, and Next, Previous and Finish receive the current step number as a string.
 * ValidateScreen recomputes InputIsValid after every step change or device property change and
 * refreshes the three button states. The per-step ValidateStepN methods do the stricter checks,
 * including duplicate lookups in a fresh database context. Call LoadDevices before assigning
 * Source, because the Source setter looks up its device in DeviceList.
 */
namespace DraraLix.Sources.ViewModels
{
    #region Using References

    using DraraLix.Common.BaseClasses;
    using DraraLix.DataLayer.DataClasses;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Prism.Commands;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Xml.Linq;
    using DataLayer.EfClasses;
    using DataLayer.Interfaces;
    using Common.Events;
    using Common.Messages;
    using DataLayer.Helpers;
    using Licensing;
    using DraraLix.Helpers;
    using DraraLix.Sources.Interfaces;
    using DraraLix.Resources;

    #endregion

    public class AddSourceWizardViewModel : ValidatingViewModel, IAddSourceWizardViewModel
    {
        #region Private variables

        /// <summary>
        /// Resolved from the container in the constructor; LoadDevices checks its features and
        /// SelectedDeviceChanged checks its device rules.
        /// </summary>
        private readonly ProductLicense _license;
        /// <summary>
        /// One long-lived context used only to load serial ports; the duplicate checks open and
        /// dispose their own short-lived contexts instead.
        /// </summary>
        private readonly IDraraLixDbContext _dbContext;

        /// <summary>
        /// The device being configured; the Device setter keeps its PropertyChanged subscription in
        /// step with this field.
        /// </summary>
        private Device _device;
        /// <summary>
        /// Set only in edit mode, through the Source property; null for a brand new source.
        /// </summary>
        private Source _source;
        private List<Device> _deviceList;
        /// <summary>
        /// Starts true so the wizard opens on the device selection screen; within this class every
        /// step flag is only ever set to true.
        /// </summary>
        private bool _step1Visible = true;
        private bool _step5Visible;
        private bool _step6Visible;
        private bool _step21Visible;
        private bool _step22Visible;
        private bool _step23Visible;
        private bool _step24Visible;
        private bool _step25Visible;
        private bool _step26Visible;
        private bool _step27Visible;
        private bool _step51Visible;
        private bool _step52Visible;
        /// <summary>
        /// Ordered by name and replaced whole by DoLoadSerialPorts whenever a port change is
        /// reported.
        /// </summary>
        private List<SerialPort> _serialPorts;
        /// <summary>
        /// Backing value for InputIsValid, written only by ValidateScreen.
        /// </summary>
        private bool _inputIsValid;
        private string _connectionTestResult;
        private readonly string _convSep1;
        private readonly string _convSep2;

        #endregion Private variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSourceWizardViewModel"/> class.
        /// </summary>
        public AddSourceWizardViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // In the designer the constructor stops here, leaving the context, license, commands
            // and separators null; only bound properties with defaults work then.
            if (IsInDesignMode)
            {
                return;
            }

            // Created once per view model and kept for its lifetime, since the serial port list
            // reads from its Local cache.
            _dbContext = new DraraLixDbContext();

            // Goes through the setter, which raises PropertyChanged and then returns early because
            // the value is null.
            Source = null;

            // Find out decimal seperators
            var cs = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Chooses the separator pair for the current culture. For a culture using "," the pair
            // is "." to ",", so "0.5" becomes "0,5" and parses as 0.5; for any other culture "0,5"
            // becomes "0.5".
            if (cs == ",")
            {
                _convSep1 = ".";
                _convSep2 = ",";
            }
            else
            {
                _convSep1 = ",";
                _convSep2 = ".";
            }

            // Get product license
            _license = _uc.Resolve<ProductLicense>();

            // Lists
            DeviceList = new List<Device>();

            // Commands
            SelectedDeviceChangedCommand = new DelegateCommand<object>(SelectedDeviceChanged);
            // Next, Previous and Finish take the current step number as a string command parameter
            // from the view, for example "22".
            NextCommand = new DelegateCommand<string>(Next);
            PreviousCommand = new DelegateCommand<string>(Previous);
            FinishCommand = new DelegateCommand<string>(Finish);
            // TestConnection runs only while CanTestConnection allows it; Device_PropertyChanged
            // refreshes that state when PQDIF connection fields change.
            TestConnectionCommand = new DelegateCommand<string>(TestConnection, CanTestConnection);
            // The constructor then subscribes LoadSerialPorts to SerialPortsChangedEvent, so the
            // port list is refreshed when another part of the program reports a change.
            ShowOpcServersCommand = new DelegateCommand(ShowOpcServers);

            // Subscribe to events
            _ag.GetEvent<SerialPortsChangedEvent>().Subscribe(LoadSerialPorts);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Filled only by LoadDevices, already sorted by DeviceType; the Source setter searches it.
        /// </summary>
        public List<Device> DeviceList
        {
            get
            {
                return _deviceList;
            }
            set
            {
                SetProperty(ref _deviceList, value);
            }
        }

        /// <summary>
        /// Setting a device moves the PropertyChanged handler from the old device to the new one,
        /// so only the active device's edits trigger revalidation.
        /// </summary>
        public Device Device
        {
            get
            {
                return _device;
            }
            set
            {
                // The same reference does nothing at all: no handler change, no notification and
                // no validation.
                if (value == _device) return;

                // At this point the getter still returns the old device, so this detaches the
                // handler from the device being replaced.
                if (Device != null)
                {
                    Device.PropertyChanged -= Device_PropertyChanged;
                }

                _device = value;

                if (Device != null)
                {
                    Device.PropertyChanged += Device_PropertyChanged;
                }

                OnPropertyChanged(() => Device);
                // The button states depend on Device, so they are recomputed right after the
                // switch.
                ValidateScreen();
            }
        }

        /// <summary>
        /// Used in edit mode. A non-null source sends the wizard straight to step 51 and preselects
        /// the matching device, which is found by AppDeviceName and DeviceType.
        /// </summary>
        public Source Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;

                OnPropertyChanged(() => Source);

                // Clearing the source only notifies; the step flags and the device selection stay
                // as they are.
                if (_source == null)
                {
                    return;
                }

                // An existing source skips the setup screens, so only the final steps are shown.
                Step51Visible = true;
                NextCommand.RaiseCanExecuteChanged();
                FinishCommand.RaiseCanExecuteChanged();
                OnPropertyChanged(() => FinishButtonEnabled);

                // Set device selection
                if (DeviceList != null)
                {
                    // If DeviceList is empty, for example because LoadDevices has not run yet, no
                    // device is preselected.
                    if (DeviceList.Any())
                    {
                        // The first device with the same name and type wins; if there is no match,
                        // Device is left unchanged.
                        var d = DeviceList.FirstOrDefault(u => u.AppDeviceName == Source.AppDeviceName
                            && u.DeviceType == Source.DeviceType);

                        if (d != null)
                        {
                            // Passes the source's Tag to the device definition before its
                            // registers are adjusted.
                            d.SetSelectedDevice(_source.Tag);

                            // Enable the registers that are already used by the source
                            foreach (var c in Source.Channels)
                            {
                                // Each existing channel enables the register at the same address,
                                // so registers already in use show as selected; a channel without
                                // a matching register is ignored.
                                var r = d.Registers.FirstOrDefault(a => a.Address == c.RegisterAddress);

                                if (r != null)
                                {
                                    r.IsEnabled = true;
                                }
                            }

                            // Every register of the matched device gets a fresh tag, whether or
                            // not it is used by a channel.
                            foreach (var h in d.Registers)
                            {
                                // Builds "Description_Address_RegisterDescription"; for a source
                                // "Main" and register 40 "Voltage" the tag is "Main_40_Voltage".
                                h.Tag = string.Concat(new object[] { Source.Description, "_", h.Address, "_", h.Description });
                            }

                            // Assigning through the property hooks the device's PropertyChanged
                            // handler and revalidates the screen.
                            Device = d;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bound list of serial ports that the RTU and serial gateway screens can choose from.
        /// </summary>
        public List<SerialPort> SerialPorts
        {
            get
            {
                return _serialPorts;
            }
            set
            {
                SetProperty(ref _serialPorts, value);
            }
        }

        /// <summary>
        /// Localized text from the last TestConnection call; SelectedDeviceChanged clears it when a
        /// new device is accepted.
        /// </summary>
        public string ConnectionTestResult
        {
            get
            {
                return _connectionTestResult;
            }
            set
            {
                SetProperty(ref _connectionTestResult, value);
            }
        }

        /// <summary>
        /// Step numbering used throughout: 1 is the device and name, 5 and 6 are the PQDIF screens,
        /// 21 is the protocol choice, 22 to 27 are Modbus TCP, Modbus RTU, OPC, web, serial gateway
        /// and API settings, and 51 and 52 are the final screens.
        /// </summary>
        public bool Step1Visible
        {
            get
            {
                return _step1Visible;
            }
            set
            {
                SetProperty(ref _step1Visible, value);
            }
        }

        public bool Step5Visible
        {
            get
            {
                return _step5Visible;
            }
            set
            {
                SetProperty(ref _step5Visible, value);
            }
        }

        public bool Step6Visible
        {
            get
            {
                return _step6Visible;
            }
            set
            {
                SetProperty(ref _step6Visible, value);
            }
        }

        public bool Step21Visible
        {
            get
            {
                return _step21Visible;
            }
            set
            {
                SetProperty(ref _step21Visible, value);
            }
        }

        public bool Step22Visible
        {
            get
            {
                return _step22Visible;
            }
            set
            {
                SetProperty(ref _step22Visible, value);
            }
        }

        public bool Step23Visible
        {
            get
            {
                return _step23Visible;
            }
            set
            {
                SetProperty(ref _step23Visible, value);
            }
        }

        public bool Step24Visible
        {
            get
            {
                return _step24Visible;
            }
            set
            {
                SetProperty(ref _step24Visible, value);
            }
        }

        public bool Step25Visible
        {
            get
            {
                return _step25Visible;
            }
            set
            {
                SetProperty(ref _step25Visible, value);
            }
        }

        public bool Step26Visible
        {
            get
            {
                return _step26Visible;
            }
            set
            {
                SetProperty(ref _step26Visible, value);
            }
        }

        public bool Step27Visible
        {
            get
            {
                return _step27Visible;
            }
            set
            {
                SetProperty(ref _step27Visible, value);
            }
        }

        public bool Step51Visible
        {
            get
            {
                return _step51Visible;
            }
            set
            {
                SetProperty(ref _step51Visible, value);
            }
        }

        public bool Step52Visible
        {
            get
            {
                return _step52Visible;
            }
            set
            {
                SetProperty(ref _step52Visible, value);
            }
        }

        /// <summary>
        /// For a new source, Previous is enabled on any screen while Step1Visible is false. In edit
        /// mode it is enabled only on step 52, so the user can go back to 51 but not into setup.
        /// </summary>
        public bool PreviousButtonEnabled
        {
            get
            {
                // With no source and step 1 showing, the final return below disables the button.
                if (Source == null && !Step1Visible)
                {
                    return true;
                }

                if (Source != null)
                {
                    return Step52Visible;
                }

                return false;
            }
        }

        /// <summary>
        /// Next is disabled wherever the wizard ends with Finish. Otherwise it follows InputIsValid
        /// on every screen except 52, which is the last one.
        /// </summary>
        public bool NextButtonEnabled
        {
            get
            {
                if (Device == null)
                {
                    return false;
                }

                // Virtual and manual devices finish without moving through further screens, so
                // Next stays off for them.
                if (Device.SourceType == SourceType.VirtualDevice)
                {
                    return false;
                }

                if (Device.IsManual)
                {
                    return false;
                }

                // A device that only exports, with no Modbus support, ends on step 6.
                if (Device.CanExport && Step6Visible && !Device.SupportsModbusRtu && !Device.SupportsModbusTcp)
                {
                    return false;
                }

                // Protocols whose settings screen is the last one. The device type and name are
                // compared in upper case, so "gateway" or "Modbus Gateway" also match.
                if (Device.UseSerialGateway
                    || Device.UseOpc
                    || Device.UseWeb
                    || Device.UseApi
                    || (Device.UseModbusTcp && Device.DeviceType.ToUpper().Equals("GATEWAY"))
                    || (Device.UseModbusRtu && Device.AppDeviceName.ToUpper().Equals("MODBUS GATEWAY"))
                    || (Device.UseModbusTcp && Device.AppDeviceName.ToUpper().Equals("MODBUS GATEWAY")))
                {
                    // On any protocol settings screen these devices finish, so Next is off there.
                    if (Step22Visible || Step23Visible || Step24Visible || Step25Visible || Step26Visible || Step27Visible)
                    {
                        return false;
                    }
                }

                // Once step 52 is showing, Next stays disabled no matter what the validation says.
                if (!Step52Visible)
                {
                    return InputIsValid;
                }

                return false;
            }
        }

        /// <summary>
        /// The counterpart of NextButtonEnabled: Finish is enabled on exactly the screens where the
        /// wizard can end, and follows InputIsValid there, except on an export-only step 6.
        /// </summary>
        public bool FinishButtonEnabled
        {
            get
            {
                if (Device == null)
                {
                    return false;
                }

                // A virtual or manual device can finish as soon as the visible screen is valid.
                if (Device.SourceType == SourceType.VirtualDevice)
                {
                    return InputIsValid;
                }

                if (Device.IsManual)
                {
                    return InputIsValid;
                }

                // An export-only device on step 6 may finish without waiting for InputIsValid;
                // Finish still runs ValidateStep6 before closing.
                if (Device.CanExport && Step6Visible && !Device.SupportsModbusRtu && !Device.SupportsModbusTcp)
                {
                    return true;
                }

                // The same device list as in NextButtonEnabled, so Next and Finish are never both
                // offered on these protocol screens.
                if (Device.UseSerialGateway
                    || Device.UseOpc
                    || Device.UseWeb
                    || Device.UseApi
                    || (Device.UseModbusTcp && Device.DeviceType.ToUpper().Equals("GATEWAY"))
                    || (Device.UseModbusRtu && Device.AppDeviceName.ToUpper().Equals("MODBUS GATEWAY"))
                    || (Device.UseModbusTcp && Device.AppDeviceName.ToUpper().Equals("MODBUS GATEWAY")))
                {
                    if (Step22Visible || Step23Visible || Step24Visible || Step25Visible || Step26Visible || Step27Visible)
                    {
                        return InputIsValid;
                    }
                }

                // Both final screens allow Finish; ValidateScreen always marks them valid.
                if (Step51Visible || Step52Visible)
                {
                    return InputIsValid;
                }

                return false;
            }
        }

        /// <summary>Set by the wizard window when it opens; the wizard edits a new source or adds channels to one.</summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// True when any visible screen passes its light check in ValidateScreen; the button
        /// properties read it.
        /// </summary>
        public bool InputIsValid
        {
            get
            {
                return _inputIsValid;
            }
            set
            {
                SetProperty(ref _inputIsValid, value);
            }
        }

        /// <summary>
        /// True only for a real, non-manual device; Next raises its change notification after every
        /// step.
        /// </summary>
        public bool ShowInterval
        {
            get
            {
                if (Device != null && Device.SourceType != SourceType.VirtualDevice)
                {
                    return !Device.IsManual;
                }

                return false;
            }
        }

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Builds the device catalogue from every "*.devicex" file in the device directory. Each
        /// file's first child element holds the device properties, and sibling elements hold images
        /// and registers. A file that fails to parse is logged and skipped, so one bad file does
        /// not stop the others. The result is sorted by DeviceType.
        /// </summary>
        public void LoadDevices()
        {
            string[] files = null;
            List<Device> list = null;
            string file = null;
            XElement xmlRoot = null;
            IEnumerable<XElement> deviceRoot = null;
            Device device = null;
            string protocol = null;
            IEnumerable<XElement> deviceRegisters = null;
            Register availableRegister = null;
            int nrOfVariants = default(int);

            // Load devices
            files = Directory.GetFiles(Helpers.Common.DeviceDirectory, "*.devicex");

            // List for sorting
            list = new List<Device>();

            // Add all devices
            foreach (var xmlFile in files)
            {
                // Kept outside the try block so the catch can name the failing file in the log
                // message.
                file = xmlFile;
                try
                {
                    // Any load or parse error here, or further down for this file, is caught below
                    // and this device is left out.
                    xmlRoot = XElement.Load(file);
                    deviceRoot = xmlRoot.Elements();
                    // Throws if the root has no child element, which skips the file.
                    var properties = deviceRoot.ElementAt(0);

                    // Create new instance
                    device = new Device
                    {
                        AppDeviceName = (string)properties.Element("Appdevicename"),
                        DeviceType = (string)properties.Element("Devicetype"),
                        Id = (int)properties.Element("Deviceid"),
                        CanExport = (bool)properties.Element("Canexport"),
                        SupportsModbusTcp = (bool)properties.Element("Modbustcp"),
                        SupportsModbusRtu = (bool)properties.Element("Modbusrtu"),
                        SupportsOpc = (bool)properties.Element("Opc"),
                        SupportsWeb = (bool)properties.Element("Web"),
                        SupportsSerialGateway = (bool)properties.Element("Serialgateway"),
                        SupportsApi = properties.Element("Api") != null && (bool)properties.Element("Api"),
                        ExportApplication = properties.Element("Oustvehikkel") != null ? (string)properties.Element("Oustvehikkel") : "",
                        HasNote = properties.Element("Note") != null && (bool)properties.Element("Note"),
                        PqdifStorage = PqdifStorage.Database,
                        NoPrimaryRms = true,
                        CanTestConnection = properties.Element("Cantestconnection") != null && (bool)properties.Element("Cantestconnection"),
                        Endpoint = properties.Element("Endpoint") != null ? (string)properties.Element("Endpoint") : ""
                    };

                    // Check the license
                    if (device.CanExport && !_license.Info.HasFeature(ProductFeature.PqdifExport))
                    {
                        // Export-capable devices need the PQDIF export feature; without it they
                        // are not listed.
                        continue;
                    }

                    // A generic device that supports none of the five connection types needs the
                    // generic devices feature. API support is not part of this test.
                    if (device.DeviceType.Equals("Generic")
                        && !device.SupportsModbusTcp
                        && !device.SupportsModbusRtu
                        && !device.SupportsSerialGateway
                        && !device.SupportsOpc
                        && !device.SupportsWeb
                        && !_license.Info.HasFeature(ProductFeature.GenericDevices))
                    {
                        // Skipped before its protocol, images or registers are read.
                        continue;
                    }

                    // A missing Protocol element counts as an empty string and falls to the
                    // default case below.
                    protocol = properties.Element("Protocol") != null ? (string)properties.Element("Protocol") : "";

                    // Lets decide what kind of retrieval we use
                    switch (protocol.ToUpper())
                    {
                        // Matched case-insensitively. Each retrieval type also sets one No* flag
                        // on the device: PQD is web service, UDP is FTP, MAN is manual, and
                        // anything else means no retrieval.
                        case "PQD":
                            device.UsePqdifFile = PqdifRetrieval.Webservice;
                            device.NoPrimaryRxTx = true;
                            break;
                        case "UDP":
                            device.UsePqdifFile = PqdifRetrieval.Ftp;
                            device.NoInitFile = true;
                            break;
                        case "MAN":
                            device.UsePqdifFile = PqdifRetrieval.Manual;
                            device.NoManufacturer = true;
                            break;
                        default:
                            device.UsePqdifFile = PqdifRetrieval.None;
                            device.NoRetrievalType = true;
                            break;
                    }

                    // Any real retrieval type starts with a one-hour import interval, already
                    // switched on.
                    if (device.UsePqdifFile != PqdifRetrieval.None)
                    {
                        device.PqdifImport = PqdifImportInterval.OneHour;
                        device.PqdifImportSwitch = true;
                    }

                    // Byte order
                    if (!string.IsNullOrWhiteSpace((string)properties.Element("Byteorder")))
                    {
                        // Maps the byte order text to 0 to 3 in the order ABCD, BADC, CDAB, DCBA.
                        // Unknown text gives 1, the same as BADC; a missing or blank element
                        // leaves the device's own default.
                        switch (((string)properties.Element("Byteorder")).ToUpper())
                        {
                            case "ABCD":
                                device.ByteOrder = 0;
                                break;
                            case "BADC":
                                device.ByteOrder = 1;
                                break;
                            case "CDAB":
                                device.ByteOrder = 2;
                                break;
                            case "DCBA":
                                device.ByteOrder = 3;
                                break;
                            default:
                                device.ByteOrder = 1;
                                break;
                        }
                    }

                    // Add images
                    device.DeviceImages = deviceRoot.Elements("Deviceimages").Elements("Deviceimg").Select(i => new DeviceImage
                    {
                        Type = (string)i.Element("Type"),
                        Data = Convert.FromBase64String(string.Concat(i.Nodes().OfType<XText>().Select(t => t.Value)))
                    }).ToList();

                    // Get registers
                    deviceRegisters = deviceRoot.Elements("Deviceregisters").Elements("Deviceregister").Select(i => i);

                    // Builds one Register for each Deviceregister element, in file order.
                    foreach (var i in deviceRegisters)
                    {
                        // The initial tag is "R" plus the address text, for example "R40001"; the
                        // Source setter may later replace it.
                        availableRegister = new Register
                        {
                            Tag = string.Concat("R", (string)i.Element("Address"))
                        };

                        // Registertype
                        switch (((string)i.Element("Type")).ToUpper())
                        {
                            // COIL and INPUTREGISTER are compared case-insensitively; any other
                            // text means a holding register. A missing Type element makes ToUpper
                            // fail, which skips the whole file.
                            case "COIL":
                                availableRegister.RegisterType = RegisterTypes.Coil;
                                break;
                            case "INPUTREGISTER":
                                availableRegister.RegisterType = RegisterTypes.InputRegister;
                                break;
                            default:
                                availableRegister.RegisterType = RegisterTypes.HoldingRegister;
                                break;
                        }

                        // Now the rest of the properties
                        availableRegister.Address = (int)i.Element("Address");
                        availableRegister.Description = (string)i.Element("Description");
                        availableRegister.UomCode = (string)i.Element("Uom");
                        // The numeric Datatype and ModbusDataType values are cast straight to
                        // their enums without a range check.
                        availableRegister.ChannelType = (ChannelTypes)(int)i.Element("Datatype");
                        availableRegister.Multiplier = (int)i.Element("Multiplier");
                        // Variations is read as raw text and converted with the separator pair
                        // from the constructor. In a "," culture, "1.5" becomes "1,5" and gives
                        // 1.5.
                        availableRegister.Factor = Convert.ToDouble(i.Element("Variations").Value.Replace(_convSep1, _convSep2));
                        availableRegister.ModbusDataType = (ModbusDataTypes)(int)i.Element("ModbusDataType");
                        availableRegister.Length = (int)i.Element("Uomlength");
                        availableRegister.UnitId = (string)i.Element("Registerid");
                        availableRegister.ManufacturerId = (string)i.Element("Manufacturerid");
                        availableRegister.DecimalPlaces = (int)i.Element("Decimalplaces");

                        // Add
                        device.Registers.Add(availableRegister);
                    }

                    // Count variants
                    nrOfVariants = 0;
                    // Counts the five connection types behind HasMultipleProtocols; API support is
                    // not counted.
                    if (device.SupportsModbusTcp) nrOfVariants++;
                    if (device.SupportsModbusRtu) nrOfVariants++;
                    if (device.SupportsOpc) nrOfVariants++;
                    if (device.SupportsWeb) nrOfVariants++;
                    if (device.SupportsSerialGateway) nrOfVariants++;
                    // Two or more counted types make GotoProtocolSelection show the protocol
                    // choice screen instead of a single settings screen.
                    if (nrOfVariants > 1)
                    {
                        device.HasMultipleProtocols = true;
                    }

                    // Add
                    list.Add(device);
                }
                catch (Exception ex)
                {
                    // File cannot be parsed so we only log the Exception
                    Helpers.Common.WriteToEventLog(_ag, string.Format(Channels.DeviceFileError, file), ex);
                }
            }

            // Sorted only by DeviceType; devices of the same type keep the order in which their
            // files were read.
            DeviceList = list.OrderBy(d => d.DeviceType).ToList();
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Evt. Load SerialPorts.
        /// </summary>
        private void LoadSerialPorts(object ignore)
        {
            // Does nothing unless the helper reports that ports were added or changed in the
            // database.
            if (!Helpers.Common.IsSerialPortChangedOrAdded(_dbContext))
            {
                return;
            }

            // Marshalled to the UI thread because SerialPorts is bound to the view.
            InvokeOnUIThread(new System.Action(DoLoadSerialPorts));
        }

        private void DoLoadSerialPorts()
        {
            CultureInfo ci = null;
            Exception ex = null;

            try
            {
                // Save cultureinfo
                ci = _uc.Resolve<CultureInfo>();
                // Stores the resolved culture's name in the shared helper before the ports are
                // loaded; a null culture or a blank name leaves the helper unchanged.
                if (ci != null && !string.IsNullOrWhiteSpace(ci.Name))
                {
                    Helpers.Common.CultureName = ci.Name;
                }

                // Load com ports
                _dbContext.SerialPorts.Load();
                // Orders the context's tracked ports by name into a new list, so bindings see a
                // fresh instance.
                SerialPorts = _dbContext.SerialPorts.Local.OrderBy(p => p.Name).ToList();
            }
            catch (Exception exc)
            {
                // A failure is logged and the previous SerialPorts list stays in place.
                ex = exc;
                Helpers.Common.WriteToEventLog(_ag, Channels.CheckingSerialPorts, ex);
            }
        }

        /// <summary>
        /// On Select device.
        /// </summary>
        private void SelectedDeviceChanged(object device)
        {
            string message = null;
            Device d = default(Device);

            // The view passes the selection as an object; anything that is not a Device, and the
            // device with Id 99999, is ignored.
            d = device as Device;
            if (d == null || d.Id == 99999) return;

            // Check if device is allowed by the license
            if (d.Id > 0 || _license.Info.Devices.IsDeviceSelectionValid(d.DeviceType, d.CanExport, ref message))
            {
                // A device with a positive Id is accepted without a license check; any other
                // device must pass the license's device selection rules. On acceptance the
                // previous test result is cleared.
                Device = d;
                ConnectionTestResult = "";
                return;
            }

            // A refused device only shows a message; the current Device stays selected.
            MessageBoxResult res = MessageBox.Show(Channels.DeviceNotLicensed);
        }

        /// <summary>
        /// Next Wizard step.
        /// </summary>
        private void Next(string step)
        {
            // Each case validates the screen being left and then shows the next one. A failed
            // validation returns at once, skipping the notifications at the end.
            switch (step)
            {
                case "1":
                    // Validate
                    if (!ValidateStep1())
                    {
                        return;
                    }

                    // From step 1, export devices go to PQDIF settings, manual devices go straight
                    // to the final steps, and all others go to protocol handling.
                    if (Device.CanExport)
                    {
                        Step5Visible = true;
                    }
                    else if (Device.IsManual)
                    {
                        Step51Visible = true;
                    }
                    else
                    {
                        GotoProtocolSelection();
                    }
                    break;

                case "5":
                    // Validate
                    if (!ValidateStep5())
                    {
                        return;
                    }

                    // With no PQDIF retrieval, the storage screen (step 6) is skipped.
                    if (Device != null && Device.UsePqdifFile == PqdifRetrieval.None)
                    {
                        GotoProtocolSelection();
                    }
                    else
                    {
                        Step6Visible = true;
                    }
                    break;

                case "6":
                    // Validate
                    if (!ValidateStep6())
                    {
                        return;
                    }

                    GotoProtocolSelection();
                    break;

                case "21":
                    // Validate
                    if (!ValidateStep21())
                    {
                        return;
                    }

                    // Shows the settings screen for each protocol the user chose. Defaults fill
                    // only empty or zero values: Modbus TCP uses port 502 and address 1, web uses
                    // port 2083, and API uses endpoint "default" and port 8887. TCP runs first, so
                    // if TCP and web are both chosen the port stays 502.
                    if (Device.UseModbusTcp)
                    {
                        if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                        {
                            Device.PortNumber = 502;
                        }

                        if (!Device.DeviceAddress.HasValue || Device.DeviceAddress.Value == 0)
                        {
                            Device.DeviceAddress = 1;
                        }

                        Step22Visible = true;
                    }

                    if (Device.UseModbusRtu)
                    {
                        Step23Visible = true;
                    }

                    if (Device.UseOpc)
                    {
                        Step24Visible = true;
                    }

                    if (Device.UseWeb)
                    {
                        if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                        {
                            Device.PortNumber = 2083;
                        }

                        Step25Visible = true;
                    }

                    if (Device.UseSerialGateway)
                    {
                        Step26Visible = true;
                    }

                    if (Device.UseApi)
                    {
                        if (string.IsNullOrWhiteSpace(Device.Endpoint))
                        {
                            Device.Endpoint = "default";
                        }

                        if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                        {
                            Device.PortNumber = 8887;
                        }

                        Step27Visible = true;
                    }
                    break;

                case "22":
                    // Validate
                    if (!ValidateStep22())
                    {
                        return;
                    }

                    // After valid Modbus TCP settings the wizard moves to the final steps; steps
                    // 23, 24 and 26 do the same.
                    Step51Visible = true;
                    break;

                case "23":
                    // Validate
                    if (!ValidateStep23())
                    {
                        return;
                    }

                    Step51Visible = true;
                    break;

                case "24":
                    // Validate
                    if (!ValidateStep24())
                    {
                        return;
                    }

                    Step51Visible = true;
                    break;

                case "25":
                    // Validate
                    if (!ValidateStep25())
                    {
                        return;
                    }
                    // Only validates; no next screen is shown from web settings, which end with
                    // Finish.
                    break;

                case "26":
                    // Validate
                    if (!ValidateStep26())
                    {
                        return;
                    }

                    Step51Visible = true;
                    break;

                case "27":
                    // Validate
                    if (!ValidateStep27())
                    {
                        return;
                    }
                    // Like step 25, API settings only validate here and end with Finish.
                    break;

                case "51":
                    // Step 51 needs no validation to move on to 52.
                    Step52Visible = true;
                    break;
            }

            // ShowInterval depends on the device chosen on earlier screens, so it is refreshed
            // together with the button states.
            OnPropertyChanged(() => ShowInterval);
            ValidateScreen();
        }

        /// <summary>
        /// Previous Wizard step.
        /// </summary>
        private void Previous(string step)
        {
            // Shows the screen that comes before the given step; ValidateScreen then refreshes the
            // buttons.
            switch (step)
            {
                case "5":
                    Step1Visible = true;
                    break;

                case "6":
                    Step5Visible = true;
                    break;

                // The protocol choice comes after storage for export devices and after step 1
                // otherwise.
                case "21":
                    if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                // The settings screens 22 to 27 all go back the same way: to the protocol choice
                // if there was one, else to storage for export devices, else to step 1.
                case "22":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                case "23":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                case "24":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                case "25":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                case "26":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                case "27":
                    if (Device.HasMultipleProtocols)
                    {
                        Step21Visible = true;
                    }
                    else if (Device.CanExport)
                    {
                        Step6Visible = true;
                    }
                    else
                    {
                        Step1Visible = true;
                    }
                    break;

                // Shows again the settings screen of every active protocol, and step 1 for a
                // manual device, which reached step 51 directly.
                case "51":
                    if (Device.UseModbusTcp)
                    {
                        Step22Visible = true;
                    }

                    if (Device.UseModbusRtu)
                    {
                        Step23Visible = true;
                    }

                    if (Device.UseOpc)
                    {
                        Step24Visible = true;
                    }

                    if (Device.UseWeb)
                    {
                        Step25Visible = true;
                    }

                    if (Device.UseSerialGateway)
                    {
                        Step26Visible = true;
                    }

                    if (Device.UseApi)
                    {
                        Step27Visible = true;
                    }

                    if (Device.IsManual)
                    {
                        Step1Visible = true;
                    }
                    break;

                case "52":
                    Step51Visible = true;
                    break;
            }

            ValidateScreen();
        }

        /// <summary>
        /// Finish Wizard.
        /// </summary>
        private void Finish(string step)
        {
            // Finish validates the screen it was pressed on; steps 51 and 52 need no check. Any
            // other step, such as "5", leaves ready false and the wizard stays open.
            bool ready = false;

            switch (step)
            {
                case "1":
                    ready = ValidateStep1();
                    break;
                case "6":
                    ready = ValidateStep6();
                    break;
                case "21":
                    ready = ValidateStep21();
                    break;
                case "22":
                    ready = ValidateStep22();
                    break;
                case "23":
                    ready = ValidateStep23();
                    break;
                case "24":
                    ready = ValidateStep24();
                    break;
                case "25":
                    ready = ValidateStep25();
                    break;
                case "26":
                    ready = ValidateStep26();
                    break;
                case "27":
                    ready = ValidateStep27();
                    break;
                case "51":
                    ready = true;
                    break;
                case "52":
                    ready = true;
                    break;
            }

            if (ready)
            {
                // Publishes the close event with a null payload; nothing is saved in this method.
                _ag.GetEvent<CloseAddSourceWizard>().Publish(null);
            }
        }

        /// <summary>
        /// Go to protocol selection or to the screen of the only supported protocol.
        /// </summary>
        private void GotoProtocolSelection()
        {
            // Several counted protocols lead to the choice screen. Otherwise each supported
            // protocol is switched on and its settings screen shown. Because API is not counted,
            // an API device with one other protocol gets both screens here.
            if (Device.HasMultipleProtocols)
            {
                Step21Visible = true;
                return;
            }

            if (Device.SupportsModbusTcp)
            {
                // The same defaults as in Next: 502 and address 1 for TCP, 2083 for web, and
                // "default" with 8887 for API. Each fills only an empty or zero value.
                if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                {
                    Device.PortNumber = 502;
                }

                if (!Device.DeviceAddress.HasValue || Device.DeviceAddress.Value == 0)
                {
                    Device.DeviceAddress = 1;
                }

                Device.UseModbusTcp = true;
                Step22Visible = true;
            }

            if (Device.SupportsModbusRtu)
            {
                Device.UseModbusRtu = true;
                Step23Visible = true;
            }

            if (Device.SupportsOpc)
            {
                Device.UseOpc = true;
                Step24Visible = true;
            }

            if (Device.SupportsWeb)
            {
                if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                {
                    Device.PortNumber = 2083;
                }

                Device.UseWeb = true;
                Step25Visible = true;
            }

            if (Device.SupportsSerialGateway)
            {
                Device.UseSerialGateway = true;
                Step26Visible = true;
            }

            if (Device.SupportsApi)
            {
                if (string.IsNullOrWhiteSpace(Device.Endpoint))
                {
                    Device.Endpoint = "default";
                }

                if (!Device.PortNumber.HasValue || Device.PortNumber.Value == 0)
                {
                    Device.PortNumber = 8887;
                }

                Device.UseApi = true;
                Step27Visible = true;
            }
        }

        /// <summary>
        /// Do the connection test.
        /// </summary>
        private void TestConnection(string step)
        {
            // Starts as Ok, so a step outside 22 to 27 shows the "connection OK" text without
            // testing anything.
            var testResult = TestConnectionResult.Ok;

            switch (step)
            {
                case "22":
                    testResult = DeviceIdentification.TestModbusTcpConnection(Device, _ag);
                    break;
                case "23":
                    testResult = DeviceIdentification.TestModbusRtuConnection(Device, _ag);
                    break;
                case "24":
                    testResult = DeviceIdentification.TestOpcConnection(Device, _ag);
                    break;
                case "25":
                    // Unlike the other tests, the web connection test is not given the event
                    // aggregator.
                    testResult = DeviceIdentification.TestSmartLoggerConnection(Device);
                    break;
                case "26":
                    testResult = DeviceIdentification.TestEclConnection(Device, _ag);
                    break;
                case "27":
                    testResult = DeviceIdentification.TestSmartcontrolConnection(Device, _ag);
                    break;
            }

            // Turns the outcome into localized text; a result not listed here leaves the previous
            // text on screen.
            switch (testResult)
            {
                case TestConnectionResult.Ok:
                    ConnectionTestResult = Channels.ConnectionOk;
                    break;
                case TestConnectionResult.IncorrectSlaveId:
                    ConnectionTestResult = Channels.IncorrectUnitId;
                    break;
                case TestConnectionResult.IncorrectModel:
                    ConnectionTestResult = Channels.IncorrectModel;
                    break;
                case TestConnectionResult.IncorrectHostname:
                    ConnectionTestResult = Channels.IncorrectHostname;
                    break;
                case TestConnectionResult.Failed:
                    ConnectionTestResult = Channels.ConnectionFailed;
                    break;
            }
        }

        /// <summary>
        /// Connection test is possible when the device supports it.
        /// </summary>
        private bool CanTestConnection(string obj)
        {
            // Enabled only when a device is selected and its definition file marked it as
            // testable.
            if (Device != null)
            {
                return Device.CanTestConnection;
            }

            return false;
        }

        /// <summary>
        /// Show OPC servers.
        /// </summary>
        private void ShowOpcServers()
        {
            // Needs a hostname; the published message carries a callback, which receives the
            // server the user picks.
            if (!string.IsNullOrWhiteSpace(Device.Hostname))
            {
                _ag.GetEvent<ShowOpcServersEvent>().Publish(new SelectOpcServerMessage(Device.Hostname, ShowOpcServers_Callback));
            }
        }

        /// <summary>
        /// Callback when OPC server is selected.
        /// </summary>
        private void ShowOpcServers_Callback(string opcServerName)
        {
            // Stores the chosen OPC server on the device, which ValidateStep24 and the step 24
            // check in ValidateScreen require.
            Device.OpcServerName = opcServerName;
        }

        /// <summary>
        /// Validate user input on the current screen.
        /// </summary>
        private void ValidateScreen()
        {
            // Set all screens are invalid
            InputIsValid = false;

            // Each visible screen can set InputIsValid to true, and none sets it back, so the
            // result is true if any visible screen passes. For step 1, a selected device is
            // enough; the name is checked in ValidateStep1 when Next is pressed.
            if (Step1Visible)
            {
                if (Device != null)
                {
                    InputIsValid = true;
                }
            }

            // Steps 5 and 6 reuse the full validators, so the step 5 duplicate warning can appear
            // on every device property change, not only on Next.
            if (Step5Visible && ValidateStep5())
            {
                InputIsValid = true;
            }

            if (Step6Visible && ValidateStep6())
            {
                InputIsValid = true;
            }

            if (Step21Visible)
            {
                if (Device != null)
                {
                    // API is not in this list, so choosing only API does not make step 21 valid.
                    if (Device.UseModbusTcp || Device.UseModbusRtu || Device.UseOpc || Device.UseWeb || Device.UseSerialGateway)
                    {
                        InputIsValid = true;
                    }
                }
            }

            // A lighter check than ValidateStep22: only the hostname and a positive port, with no
            // address range and no duplicate lookup.
            if (Step22Visible && Device != null && !string.IsNullOrWhiteSpace(Device.Hostname))
            {
                if (Device.PortNumber > 0)
                {
                    InputIsValid = true;
                }
            }

            if (Step23Visible && Device != null)
            {
                // Modbus addresses must be 1 to 255; a null address fails HasValue.
                if (Device.SerialPort != null && Device.DeviceAddress.HasValue && Device.DeviceAddress > 0 && Device.DeviceAddress < 256)
                {
                    InputIsValid = true;
                }
            }

            if (Step24Visible)
            {
                if (Device != null)
                {
                    if (!string.IsNullOrWhiteSpace(Device.Hostname) && !string.IsNullOrWhiteSpace(Device.OpcServerName))
                    {
                        InputIsValid = true;
                    }
                }
            }

            if (Step25Visible)
            {
                if (Device != null)
                {
                    if (!string.IsNullOrWhiteSpace(Device.Hostname) && Device.PortNumber > 0)
                    {
                        InputIsValid = true;
                    }
                }
            }

            if (Step26Visible && Device != null)
            {
                if (Device.SerialPort != null && !string.IsNullOrWhiteSpace(Device.Hostname))
                {
                    InputIsValid = true;
                }
            }

            if (Step27Visible)
            {
                if (Device != null)
                {
                    if (!string.IsNullOrWhiteSpace(Device.Endpoint) && !string.IsNullOrWhiteSpace(Device.Hostname) && Device.PortNumber > 0)
                    {
                        InputIsValid = true;
                    }
                }
            }

            // Both final screens are always valid.
            if (Step51Visible || Step52Visible)
            {
                InputIsValid = true;
            }

            // Raised after InputIsValid is final, so the view reads consistent button states.
            OnPropertyChanged(() => PreviousButtonEnabled);
            OnPropertyChanged(() => NextButtonEnabled);
            OnPropertyChanged(() => FinishButtonEnabled);
        }

        /// <summary>
        /// Validate step1 visible.
        /// </summary>
        private bool ValidateStep1()
        {
            // Checks that a device is selected and that its name is non-blank and unique among
            // saved sources. A rejected name is reset to "0". Any exception is logged and counts
            // as invalid.
            IQueryable<Source> srcValidateName = null;
            Exception ex = null;

            try
            {
                // Device valid
                if (Device == null)
                {
                    return false;
                }

                // Check for blank name
                if (string.IsNullOrWhiteSpace(Device.Tag))
                {
                    MessageBoxResult result = MessageBox.Show(Channels.NameisEmpty, Channels.Warning);
                    // Setting Tag also triggers Device_PropertyChanged, which runs its own
                    // duplicate check.
                    Device.Tag = "0";
                    return false;
                }

                // Check for duplicates
                using (var newdbContext = new DraraLixDbContext())
                {
                    // Compares the name exactly with the Tag of every saved source through a
                    // context opened only for this query.
                    srcValidateName = from d in newdbContext.Sources where d.Tag == Device.Tag select d;
                    if (srcValidateName.Any())
                    {
                        MessageBoxResult result = MessageBox.Show(Channels.NameAlreadyExists, Channels.Warning);
                        Device.Tag = "0";
                        return false;
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep1: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step5 visible.
        /// </summary>
        private bool ValidateStep5()
        {
            IQueryable<Source> srcValidateName = null;
            Exception ex = null;

            try
            {
                // No retrieval needed
                if (Device != null && Device.UsePqdifFile == PqdifRetrieval.None)
                {
                    return true;
                }

                // Check for blank host and path
                if (Device != null && !string.IsNullOrWhiteSpace(Device.PqdifHostname) && !string.IsNullOrWhiteSpace(Device.PqdifPath))
                {
                    using (var newdbContext = new DraraLixDbContext())
                    {
                        // A saved source with the same PQDIF host and path counts as a duplicate
                        // and produces a warning. A blank host or path fails without any message.
                        srcValidateName = from s in newdbContext.Sources where s.PqdifHostname == Device.PqdifHostname && s.PqdifPath == Device.PqdifPath select s;
                        if (!srcValidateName.Any())
                            return true;

                        MessageBoxResult result = MessageBox.Show(Channels.SourceAlreadyExist, Channels.Warning);
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep5: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step6 visible.
        /// </summary>
        private bool ValidateStep6()
        {
            Exception ex = null;

            try
            {
                // Check for local path existance
                if (Device.PqdifStorage == PqdifStorage.Disk && !Directory.Exists(Device.PqdifLocalPath))
                {
                    return false;
                }

                return true;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep6: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step21 visible.
        /// </summary>
        private bool ValidateStep21()
        {
            Exception ex = null;

            try
            {
                // Check protocol selected
                if (Device != null)
                {
                    // True if the user chose at least one of these five protocols; API is not one
                    // of them.
                    if (Device.UseModbusTcp
                        || Device.UseModbusRtu
                        || Device.UseOpc
                        || Device.UseWeb
                        || Device.UseSerialGateway)
                    {
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep21: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step22 visible.
        /// </summary>
        private bool ValidateStep22()
        {
            IQueryable<Source> srcValidateName = null;
            Exception ex = null;

            try
            {
                // Check for hostname, port and device address
                if (Device != null
                    && !string.IsNullOrWhiteSpace(Device.Hostname)
                    && Device.PortNumber > 0
                    && Device.DeviceAddress > 0
                    && Device.DeviceAddress < 256)
                {
                    using (var newdbContext = new DraraLixDbContext())
                    {
                        // A source is a duplicate when host, port and device address all match. A
                        // null port or address fails the comparisons above before this query runs.
                        srcValidateName = from s in newdbContext.Sources where s.Hostname == Device.Hostname && s.PortNumber == Device.PortNumber && s.DeviceAddress == Device.DeviceAddress select s;
                        if (!srcValidateName.Any())
                            return true;

                        MessageBoxResult result = MessageBox.Show(Channels.SourceAlreadyExist, Channels.Warning);
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep22: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step23 visible.
        /// </summary>
        private bool ValidateStep23()
        {
            IQueryable<Source> srcValidateName = null;
            Exception ex = null;

            try
            {
                // Check for serial port
                if (Device != null
                    && Device.SerialPort != null
                    && Device.DeviceAddress.HasValue
                    && Device.DeviceAddress > 0
                    && Device.DeviceAddress < 256)
                {
                    using (var newdbContext = new DraraLixDbContext())
                    {
                        // Serial sources are duplicates when both the serial port Id and the
                        // device address match.
                        srcValidateName = from s in newdbContext.Sources where s.SerialPort.Id == Device.SerialPort.Id && s.DeviceAddress == Device.DeviceAddress select s;
                        if (!srcValidateName.Any())
                            return true;

                        MessageBoxResult result = MessageBox.Show(Channels.SerialSourceAlreadyExist, Channels.Warning);
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep23: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step24 visible.
        /// </summary>
        private bool ValidateStep24()
        {
            IQueryable<Source> srcValidateName = null;
            Exception ex = null;

            try
            {
                // Check for OPC
                if (Device != null && !string.IsNullOrWhiteSpace(Device.Hostname) && !string.IsNullOrWhiteSpace(Device.OpcServerName))
                {
                    using (var newdbContext = new DraraLixDbContext())
                    {
                        // OPC sources are duplicates when the host and the server name both match.
                        srcValidateName = from s in newdbContext.Sources where s.Hostname == Device.Hostname && s.OpcServerName == Device.OpcServerName select s;
                        if (!srcValidateName.Any())
                            return true;

                        MessageBoxResult result = MessageBox.Show(Channels.OpcSourceAlreadyExist, Channels.Warning);
                    }
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep24: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step25 visible.
        /// </summary>
        private bool ValidateStep25()
        {
            Exception ex = null;

            try
            {
                // Check for hostname and port
                if (Device != null && !string.IsNullOrWhiteSpace(Device.Hostname) && Device.PortNumber.HasValue && Device.PortNumber > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep25: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step26 visible.
        /// </summary>
        private bool ValidateStep26()
        {
            Exception ex = null;

            try
            {
                // Check for serial port and hostname
                if (Device != null && Device.SerialPort != null && !string.IsNullOrWhiteSpace(Device.Hostname))
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep26: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Validate step27 visible.
        /// </summary>
        private bool ValidateStep27()
        {
            Exception ex = null;

            try
            {
                // Check for endpoint, hostname and port
                if (Device != null
                    && !string.IsNullOrWhiteSpace(Device.Endpoint)
                    && !string.IsNullOrWhiteSpace(Device.Hostname)
                    && Device.PortNumber > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                ex = exc;
                Helpers.Common.WriteToEventLog(string.Concat("ValidateStep27: ", Helper.ExceptionString(ex)));
                return false;
            }
        }

        /// <summary>
        /// Event when something has happened to the current device instance.
        /// </summary>
        private void Device_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IQueryable<Source> srcValidateName = null;

            // A renamed device is checked at once against saved sources. On a duplicate, the name
            // is reset to "0" and the method returns before revalidating the screen.
            if (e.PropertyName == "Tag")
            {
                using (var newdbContext = new DraraLixDbContext())
                {
                    srcValidateName = from d in newdbContext.Sources where d.Tag == Device.Tag select d;
                    if (srcValidateName.Any())
                    {
                        MessageBox.Show(Channels.NameAlreadyExists, Channels.Warning);
                        Device.Tag = "0";
                        return;
                    }
                }
            }

            // Changes to PQDIF connection fields refresh whether the test connection command can
            // run.
            if (e.PropertyName == "PqdifHostname"
                || e.PropertyName == "PqdifPath"
                || e.PropertyName == "PqdifUsername"
                || e.PropertyName == "PqdifPassword"
                || e.PropertyName == "PqdifPort")
            {
                TestConnectionCommand.RaiseCanExecuteChanged();
            }

            // Any other property change, including one from the bound settings screens, recomputes
            // InputIsValid and the button states.
            ValidateScreen();
        }

        #endregion Private methods

        #region Command declarations

        /// <summary>
        /// The view passes the selected item; SelectedDeviceChanged ignores anything that is not an
        /// allowed Device.
        /// </summary>
        public DelegateCommand<object> SelectedDeviceChangedCommand { get; private set; }

        public DelegateCommand<string> NextCommand { get; private set; }

        public DelegateCommand<string> PreviousCommand { get; private set; }

        public DelegateCommand<string> FinishCommand { get; private set; }

        public DelegateCommand<string> TestConnectionCommand { get; private set; }

        public DelegateCommand ShowOpcServersCommand { get; private set; }

        #endregion Command declarations

        #region Interface IAddSourceWizardViewModel implementation

        /// <summary>
        /// The interface members are implemented explicitly and only forward to the base class
        /// members of the same name.
        /// </summary>
        bool IAddSourceWizardViewModel.HasErrors => HasErrors;

        string IAddSourceWizardViewModel.ErrorMessage => ErrorMessage;

        bool IAddSourceWizardViewModel.IsBusy
        {
            get
            {
                return IsBusy;
            }
            set
            {
                IsBusy = value;
            }
        }

        bool IAddSourceWizardViewModel.RefreshNeeded
        {
            get
            {
                return RefreshNeeded;
            }
            set
            {
                RefreshNeeded = value;
            }
        }

        #endregion Interface IAddSourceWizardViewModel implementation
    }
}
