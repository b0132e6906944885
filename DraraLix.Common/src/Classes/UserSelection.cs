/*
 * Holds a set of on/off switches that choose the sections and options of a report, stored as plain
 * boolean properties with no logic beyond holding values. The constructor turns five general
 * sections on. Every other switch, including the nine report choices and the historical-view
 * options, starts false until a caller sets it. Nothing here checks combinations of switches, so
 * callers decide how dependent or conflicting choices are read.
 */
namespace DraraLix.Common.Classes
{
    public class UserSelection
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Backing fields of the older-style properties below; each is false until the constructor
        /// or a setter changes it.
        /// </summary>
        private bool _deviceInformation;
        private bool _measurementSystem;
        private bool _recordingIntervals;
        private bool _limitValues;
        private bool _summaryValues;
        private bool _powerFrequency;
        private bool _voltageVariations;
        private bool _flicker;
        private bool _voltageImbalance;
        private bool _thd;
        private bool _allFiftyHarmonics;
        private bool _onlyHarmonics;
        private bool _harmonicVoltages;
        private bool _interharmonicVoltages;
        private bool _eventsSummary;
        /// <summary>
        /// Read and written only through EventsDetails; the class has no property named after this
        /// field.
        /// </summary>
        private bool _eventsAll;

        #endregion


        #region CONTSTRUCTORS

        /// <summary>
        /// Sets the default report content: device information, measurement system, recording
        /// intervals, limit values and summary values are switched on.
        /// </summary>
        public UserSelection()
        {
            DeviceInformation = true;
            MeasurementSystem = true;
            RecordingIntervals = true;
            LimitValues = true;
            SummaryValues = true;
            // Repeats the bool default of false, so a new selection leaves event details off.
            EventsDetails = false;
        }

        #endregion


        #region PUBLIC PROPERTIES
        public bool DeviceInformation { get { return _deviceInformation; } set { _deviceInformation = value; } }
        public bool MeasurementSystem { get { return _measurementSystem; } set { _measurementSystem = value; } }
        public bool RecordingIntervals { get { return _recordingIntervals; } set { _recordingIntervals = value; } }
        public bool LimitValues { get { return _limitValues; } set { _limitValues = value; } }
        public bool SummaryValues { get { return _summaryValues; } set { _summaryValues = value; } }
        /// <summary>
        /// PowerFrequency through InterharmonicVoltages are not set in the constructor, so a new
        /// selection leaves these measurement sections off.
        /// </summary>
        public bool PowerFrequency { get { return _powerFrequency; } set { _powerFrequency = value; } }
        public bool VoltageVariations { get { return _voltageVariations; } set { _voltageVariations = value; } }
        public bool Flicker { get { return _flicker; } set { _flicker = value; } }
        public bool VoltageImbalance { get { return _voltageImbalance; } set { _voltageImbalance = value; } }
        public bool Thd { get { return _thd; } set { _thd = value; } }
        public bool AllFiftyHarmonics { get { return _allFiftyHarmonics; } set { _allFiftyHarmonics = value; } }
        public bool OnlyHarmonics { get { return _onlyHarmonics; } set { _onlyHarmonics = value; } }
        public bool HarmonicVoltages { get { return _harmonicVoltages; } set { _harmonicVoltages = value; } }
        public bool InterharmonicVoltages { get { return _interharmonicVoltages; } set { _interharmonicVoltages = value; } }

        /// <summary>
        /// The cumulated power-frequency chart shows the seconds per frequency merged by frequency.
        /// </summary>
        public bool AggregatedByHour { get; set; }
        public bool EventsSummary { get { return _eventsSummary; } set { _eventsSummary = value; } }
        /// <summary>
        /// Exposes _eventsAll under the name EventsDetails, so code that binds or stores by
        /// property name sees EventsDetails, not EventsAll.
        /// </summary>
        public bool EventsDetails { get { return _eventsAll; } set { _eventsAll = value; } }
        #endregion

        /// <summary>
        /// The nine report choices of the power quality reports (kept in the user settings and handed
        /// to a scheduled report job): filter, 10-minute trend, 15-minute trend, events, voltage,
        /// current, power, waveform and harmonics.
        /// </summary>
        public bool ReportSelection_1 { get; set; }
        /// <summary>
        /// Like ReportSelection_1, these auto properties start false, so a new selection has no
        /// report choice ticked.
        /// </summary>
        public bool ReportSelection_2 { get; set; }
        public bool ReportSelection_3 { get; set; }
        public bool ReportSelection_4 { get; set; }
        public bool ReportSelection_5 { get; set; }
        public bool ReportSelection_6 { get; set; }
        public bool ReportSelection_7 { get; set; }
        public bool ReportSelection_8 { get; set; }
        public bool ReportSelection_9 { get; set; }

        /// <summary>
        /// Options of the sections as the historical view sets them (95 % statistics, flicker values, dips and
        /// swells, unbalance and summation choices).
        /// </summary>
        public bool FlickerOnlyFirstValue { get; set; }
        /// <summary>
        /// These option switches also start false, so every option stays off until the historical
        /// view sets it.
        /// </summary>
        public bool HarmonicStats95Enabled { get; set; }
        public bool UseUmax { get; set; }
        public bool VoltageUnbalanceAuto1800 { get; set; }
        public bool VoltageUnbalanceAvgStatsEnabled { get; set; }
        public bool DipSwellIecRating { get; set; }
        public bool FlickerDeltaUg { get; set; }
        public bool InterharmonicStats95Enabled { get; set; }
        public bool FrequencyAvgStatsEnabled { get; set; }
        public bool RapidVoltageChangeEnabled { get; set; }
        public bool FlickerEnablePst { get; set; }
        public bool FlickerPLtEnabled { get; set; }
        public bool VdipEnabled { get; set; }
        public bool VswellEnabled { get; set; }
        public bool SummationSupraRegularEnabled { get; set; }
        public bool SummationMedRegularEnabled { get; set; }
    }
}
