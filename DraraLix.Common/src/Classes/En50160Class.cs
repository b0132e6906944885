/*
 * Aggregates one EN 50160 evaluation into a single object: the source, device information,
 * measurement and recording settings, limit values, a summary and a result section for power
 * frequency, voltage variations, long-term flicker, voltage imbalance, THD, harmonics and
 * interharmonics, plus user selection, report limits, phase scale settings and an overall status
 * and pass flag. The constructor builds every section, so a fresh instance can be filled in
 * through the getters without null checks, and DeviceInformation holds the identifying text of the
 * measuring device.
 */
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Each property is a plain get/set over its field, so any section can be swapped out or set to
    /// null after construction, and a null then reaches whoever reads it.
    /// </summary>
    public class En50160
    {
        private Source _source;
        private En50160Status _status;
        private bool _passed;
        private DeviceInformation _deviceInformation;
        private MeasurementSystem _measurementSystem;
        private RecordingIntervals _recordingIntervals;
        private LimitValues _limitValues;
        private SummaryInfo _summaryInfo;
        private PowerFrequency _powerFrequency;
        private VoltageVariations _voltageVariations;
        private LongTermFlicker _longTermFlicker;
        private VoltageImbalance _voltageImbalance;
        private Thd _thd;
        /// <summary>
        /// Harmonics and interharmonics share the Harmonics type but live in separate fields and
        /// separate instances, so filling one never changes the other.
        /// </summary>
        private Harmonics _harmonics;
        private Harmonics _interharmonics;
        private UserSelection _userSelection;

        /// <summary>
        /// Creating each section here lets callers reach into any part of a fresh object, such as
        /// PowerFrequency or Thd, without first assigning it.
        /// </summary>
        public En50160()
        {
            _source = new Source();
            _deviceInformation = new DeviceInformation();
            _measurementSystem = new MeasurementSystem();
            _recordingIntervals = new RecordingIntervals();
            _limitValues = new LimitValues();
            _summaryInfo = new SummaryInfo();
            _powerFrequency = new PowerFrequency();
            _voltageVariations = new VoltageVariations();
            _longTermFlicker = new LongTermFlicker();
            _voltageImbalance = new VoltageImbalance();
            _thd = new Thd();
            _harmonics = new Harmonics();
            // A second, distinct Harmonics object; reusing _harmonics here would make both
            // properties point at the same data.
            _interharmonics = new Harmonics();
            _userSelection = new UserSelection();

            // The result starts as OK and passed, so it reports a pass unless later code lowers
            // Status or clears Passed; the two are separate fields and nothing here keeps them
            // consistent.
            _status = En50160Status.OK;
            _passed = true;
        }

        public Source Source
        {
            get { return _source; }
            set { _source = value; }
        }
        public En50160Status Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public bool Passed
        {
            get { return _passed; }
            set { _passed = value; }
        }
        public DeviceInformation DeviceInformation
        {
            get { return _deviceInformation; }
            set { _deviceInformation = value; }
        }
        public MeasurementSystem MeasurementSystem
        {
            get { return _measurementSystem; }
            set { _measurementSystem = value; }
        }
        public RecordingIntervals RecordingIntervals
        {
            get { return _recordingIntervals; }
            set { _recordingIntervals = value; }
        }
        public LimitValues LimitValues
        {
            get { return _limitValues; }
            set { _limitValues = value; }
        }
        public SummaryInfo SummaryInfo
        {
            get { return _summaryInfo; }
            set { _summaryInfo = value; }
        }
        public PowerFrequency PowerFrequency
        {
            get { return _powerFrequency; }
            set { _powerFrequency = value; }
        }
        public VoltageVariations VoltageVariations
        {
            get { return _voltageVariations; }
            set { _voltageVariations = value; }
        }
        public LongTermFlicker LongTermFlicker
        {
            get { return _longTermFlicker; }
            set { _longTermFlicker = value; }
        }
        public VoltageImbalance VoltageImbalance
        {
            get { return _voltageImbalance; }
            set { _voltageImbalance = value; }
        }
        public Thd Thd
        {
            get { return _thd; }
            set { _thd = value; }
        }
        public Harmonics Harmonics
        {
            get { return _harmonics; }
            set { _harmonics = value; }
        }
        public Harmonics Interharmonics
        {
            get { return _interharmonics; }
            set { _interharmonics = value; }
        }
        /// <summary>
        /// The bounds of the profile and limit rows the report gets for a section it does not build.
        /// </summary>
        public ReportLimits Limits { get; set; } = new ReportLimits();

        /// <summary>
        /// The scale settings of the three phases, in percent.
        /// </summary>
        public En50160Settings Settings { get; set; } = new En50160Settings();

        public UserSelection UserSelection
        {
            get { return _userSelection; }
            set { _userSelection = value; }
        }
    }

    /// <summary>
    /// Text and numeric details of the measuring device; unlike En50160 it has no constructor, so
    /// every string starts null and DataCoverage starts at 0.
    /// </summary>
    public class DeviceInformation
    {
        private string _type;
        private string _equipment;
        private string _vendor;
        private string _serialNumber;
        private string _firmware;
        private string _dataQuality;
        private double _dataCoverage;
        private string _deviceError;

        /// <summary>
        /// These five are auto-properties, while the ones below use explicit backing fields;
        /// DeviceType and Type are stored separately, so setting one leaves the other unchanged.
        /// </summary>
        public string DeviceType { get; set; }
        public string Responsible { get; set; }
        public string GridOperator { get; set; }
        public string Location { get; set; }
        public string MacId { get; set; }

        /// <summary>
        /// The device measures harmonics and interharmonics up to the 50th order (else the 25th).
        /// </summary>
        public bool IsExtended { get; set; }


        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public string Equipment
        {
            get { return _equipment; }
            set { _equipment = value; }
        }
        public string Vendor
        {
            get { return _vendor; }
            set { _vendor = value; }
        }
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        public string Firmware
        {
            get { return _firmware; }
            set { _firmware = value; }
        }
        public string DataQuality
        {
            get { return _dataQuality; }
            set { _dataQuality = value; }
        }
        /// <summary>
        /// A plain double with no range check, so any value, including a negative one or NaN, is
        /// stored as given.
        /// </summary>
        public double DataCoverage
        {
            get { return _dataCoverage; }
            set { _dataCoverage = value; }
        }
        public string DeviceError
        {
            get { return _deviceError; }
            set { _deviceError = value; }
        }
    }
}
