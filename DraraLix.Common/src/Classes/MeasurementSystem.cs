/*
 * Holds the settings that describe a measurement setup as a bag of settable properties with no
 * behaviour. Connection, synchronization, mode and method descriptions are free-form strings, and
 * the nominal voltage, current and frequency are doubles.
 */
namespace DraraLix.Common.Classes
{
    public class MeasurementSystem
    {
        /// <summary>
        /// String fields and auto-properties stay null until assigned, so readers must handle null.
        /// </summary>
        private string system;
        private string connectionV;
        private string connectionI;
        private string synchronization;
        private string recordingType;
        private string rotationDirection;
        /// <summary>
        /// Nominal values default to 0.0. Dividing a measurement by an unset nominal value gives
        /// infinity or NaN rather than an exception.
        /// </summary>
        private double nominalVoltage;
        private double nominalCurrent;
        private double nominalFrequency;
        private string operatingMode;

        /// <summary>
        /// Inside this class, the name System refers to this property. Code added here must write
        /// global::System to reach the namespace.
        /// </summary>
        public string System { get => system; set => system = value; }
        public string ConnectionV { get => connectionV; set => connectionV = value; }
        public string ConnectionI { get => connectionI; set => connectionI = value; }
        public string Synchronization { get => synchronization; set => synchronization = value; }
        public string RecordingType { get => recordingType; set => recordingType = value; }
        public string RotationDirection { get => rotationDirection; set => rotationDirection = value; }
        public double NominalVoltage { get => nominalVoltage; set => nominalVoltage = value; }
        public double NominalCurrent { get => nominalCurrent; set => nominalCurrent = value; }
        public double NominalFrequency { get => nominalFrequency; set => nominalFrequency = value; }
        public string OperatingMode { get => operatingMode; set => operatingMode = value; }
        /// <summary>
        /// These auto-properties keep compiler-generated storage and behave like the field-backed
        /// ones above.
        /// </summary>
        public string Type { get; set; }
        public string Analyse { get; set; }
        public string MeasurementMethod { get; set; }
        public string EvaluationMethod { get; set; }
        public string Supply { get; set; }
        public string AggregatedValues { get; set; }
        public string Time { get; set; }
    }
}
