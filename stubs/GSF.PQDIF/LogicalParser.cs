// Stand-in for GSF.PQDIF (the Grid Solutions Framework PQDIF reader, not served): the logical records
// with the members PqdifHandler reads. Its only caller stores through OleDb, which is Windows-only, so
// the stand-in reads no file: opening one reports that PQDIF parsing is not available here.
using System;
using System.Collections.Generic;
using System.IO;

namespace GSF.PQDIF.Logical
{
    public class LogicalParser : IDisposable
    {
        private readonly string m_fileName;

        public LogicalParser(string fileName)
        {
            m_fileName = fileName;
        }

        public ContainerRecord ContainerRecord { get; private set; }

        public DataSourceRecord CurrentDataSourceRecord { get; private set; }

        public MonitorSettingsRecord CurrentMonitorSettingsRecord { get; private set; }

        /// <summary>
        /// After the file check, Open always throws NotSupportedException in this stub, even for a
        /// file that exists, whereas GSF's parser opens and reads it.
        /// </summary>
        public void Open()
        {
            if (!File.Exists(m_fileName))
                throw new FileNotFoundException("PQDIF file not found.", m_fileName);
            throw new NotSupportedException("The GSF.PQDIF stand-in does not parse PQDIF files.");
        }

        /// <summary>
        /// Always gives false in this stub, where GSF reports whether another observation is left
        /// in the file.
        /// </summary>
        public bool HasNextObservationRecord()
        {
            return false;
        }

        public ObservationRecord NextObservationRecord()
        {
            throw new InvalidOperationException("There is no next observation record.");
        }

        /// <summary>
        /// Close and Dispose do nothing in this stub; GSF's parser releases the file it opened.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class ContainerRecord
    {
        public int Offset { get; set; }
        public string Tag { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
        public string SourceName { get; set; }
        public string VersionInfo { get; set; }
        public string DataSourceID { get; set; }
        public double LoadFactor { get; set; }
        public int NumberOfRecordsNeeded { get; set; }
        public DateTime VersionDate { get; set; }
        public DateTime ExternalCounty { get; set; }
        public string ExternalDataSourceType { get; set; }
        public string ExternalDataSource { get; set; }
        public string ExternalMessageID { get; set; }
        public string ExternalMeterSerialNumber { get; set; }
        public string ExternalMonitorSerialNumber { get; set; }
        public string ExternalCustomerLocation { get; set; }
        public string ExternalCity { get; set; }
        public string ExternalState { get; set; }
        public string ExternalCountry { get; set; }
        public string ExternalZone { get; set; }
        public string ExternalPostalCode { get; set; }
        public string ExternalLatitude { get; set; }
        public string ExternalLongitude { get; set; }
        public string ExternalIntersection { get; set; }
        public string ExternalMileMarker { get; set; }
        public string ExternalGpsCoordinates { get; set; }
        public string ExternalFacilityType { get; set; }
        public string ExternalFacilityAddress { get; set; }
        public string ExternalStationDescription { get; set; }
        public string ExternalOperatingAuthority { get; set; }
        public string ExternalOperatingHistory { get; set; }
        public string ExternalSubstation { get; set; }
        public string ExternalStation { get; set; }
    }

    public class DataSourceRecord
    {
        public int Offset { get; set; }
        public string Tag { get; set; }
        public string ID { get; set; }
        public Guid DataSourceTypeType { get; set; }
        public DateTime StartTime { get; set; }
        public Guid EquipmentType { get; set; }
        public string Name { get; set; }
        public string Owner { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }
        public Guid RecordingEquipmentVendorType { get; set; }
        public string RecordingEquipmentVendor { get; set; }
        public IList<ChannelDefinition> ChannelDefinitions { get; set; }
    }

    public class MonitorSettingsRecord
    {
        public int Offset { get; set; }
        public DateTime StartTime { get; set; }
        public double MeasurementPeriod { get; set; }
        public DateTime ScheduledStopTime { get; set; }
        public DateTime SagThreshold { get; set; }
        public DateTime SwellThreshold { get; set; }
        public double InterruptionThreshold { get; set; }
        public int NumberOfCycles { get; set; }
        public IList<ChannelSetting> ChannelSettings { get; set; }
    }

    public class ChannelSetting
    {
        public int CircuitNumber { get; set; }
        public uint Mask { get; set; }
        public double PastValue { get; set; }
        public int Phase { get; set; }
        public int ChannelType { get; set; }
        public string DataSource { get; set; }
        public double Range { get; set; }
        public double RMSTolerance { get; set; }
        public double OverThreshold { get; set; }
        public double UnderThreshold { get; set; }
        public double PhaseTolerance { get; set; }
        public double FlickerFrequency { get; set; }
        public double NominalMagnitude { get; set; }
        public uint DataQualityMask { get; set; }
        public uint DataQualityDisplayMask { get; set; }
        public bool CaptureTrigger { get; set; }
        public uint Harmonics { get; set; }
        public bool SubHarmonic { get; set; }
        public double LowVoltageLimitAlarm { get; set; }
        public double HighVoltageLimitAlarm { get; set; }
        public uint FlaggedBits { get; set; }
    }

    public class ObservationRecord
    {
        public string Name { get; set; }
        public long RecordNumber { get; set; }
        public uint TimeQualityFlags { get; set; }
        public double SamplingRate { get; set; }
        public Guid DisturbanceCategory { get; set; }
        public int TriggerMethod { get; set; }
        public string TriggerDescription { get; set; }
        public int SeriesCount { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime TriggerTime { get; set; }
        public double NominalFrequency { get; set; }
        public IList<ChannelInstance> ChannelInstances { get; set; }
    }

    public class ChannelDefinition
    {
        public string ConductorName { get; set; }
        public Guid QuantityID { get; set; }
        public Guid VoltageClassID { get; set; }
        public int Phase { get; set; }
        public Guid ConfigurationID { get; set; }
        public Guid QuantityMeasuredId { get; set; }
        public int QuantityMeasured { get; set; }
        public string PhaseDescription { get; set; }
        public Guid QuantityTypeID { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public IList<SeriesDefinition> SeriesDefinitions { get; set; }
    }

    public class SeriesDefinition
    {
        public int HintDefaultDisplay { get; set; }
        public int HintPrimaryUnit { get; set; }
        public int HintPreferredUnit { get; set; }
        public int HintDimensionality { get; set; }
        public double Offset { get; set; }
        public Guid QuantityCharacteristic { get; set; }
        public double Scalar { get; set; }
        public double Multiplier { get; set; }
        public int PhysicalQuantity { get; set; }
        public double Slope { get; set; }
        public int StorageMethod { get; set; }
        public Guid ValueType { get; set; }
        public string Label { get; set; }
    }

    public class ChannelInstance
    {
        public uint ChannelDefinitionIndex { get; set; }
        public int LabelIndex { get; set; }
        public uint Designation { get; set; }
        public ChannelDefinition Definition { get; set; }
        public double MinimumA { get; set; }
        public double MaximumA { get; set; }
        public int ValueCount { get; set; }
        public double NominalMagnitude { get; set; }
        public uint DataQualityFlags { get; set; }
        public double Duration { get; set; }
        public int SeriesCount { get; set; }
        public IList<SeriesInstance> SeriesInstances { get; set; }
    }

    public class SeriesInstance
    {
        public double TimeScale { get; set; }
        public double SampleStart { get; set; }
        public int SampleType { get; set; }
        public object SeriesScale { get; set; }
        public double Scale { get; set; }
        public int StorageMethod { get; set; }
        public int Samples { get; set; }
        public IList<object> DataBuffer { get; set; }
    }
}

namespace GSF
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception and its inner exceptions, then the stack trace.
        /// </summary>
        public static string ToMessageAndStackTrace(this Exception ex)
        {
            string messages = ex.Message;
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                messages += Environment.NewLine + inner.Message;
            return messages + Environment.NewLine + ex.StackTrace;
        }
    }
}
