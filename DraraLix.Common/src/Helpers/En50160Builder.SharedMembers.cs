using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// The state and the small members the pieces of the builder share: the result they fill in,
    /// the report rows and the task names.
    /// </summary>
    public partial class En50160Builder
    {
        /// <summary>
        /// The result the sections fill in (the observation parameter of the pieces).
        /// </summary>
        private En50160 _observationParameter { get { return En50160Data; } }

        /// <summary>
        /// The result, as the sections that fill in the report's model name it.
        /// </summary>
        private En50160 Model { get { return En50160Data; } }

        /// <summary>
        /// The report's rows: one profile, limit or header row per section that is not built.
        /// </summary>
        private DataTable Report { get { return DataTables.Tables[ReportTableName]; } }

        private const string ReportTableName = "En50160";

        /// <summary>
        /// The power-frequency evaluation of CBM devices (BuildPowerFrequencyCbm) and the bounds of its charts.
        /// </summary>
        private readonly CbmState AppState = new CbmState();

        private sealed class CbmState
        {
            public readonly CbmChartSettings ChartSettings = new CbmChartSettings();
            public readonly CbmPowerFrequency PowerFrequency = new CbmPowerFrequency();
        }

        private sealed class CbmChartSettings
        {
            public double FrequencyAxisMinimum, FrequencyAxisMaximum, DurationAxisMinimum, DurationAxisMaximum;
            public double CumulatedFrequencyAxisMinimum, CumulatedFrequencyAxisMaximum, CumulatedDurationAxisMinimum, CumulatedDurationAxisMaximum;
        }

        /// <summary>
        /// Seconds below and above the nominal frequency's bands, the measured range, the coverage
        /// of the period and the two ratings.
        /// </summary>
        private sealed class CbmPowerFrequency
        {
            public string Evaluation, ExtendedEvaluation;
            public double StartInterval, EndInterval, Coverage, ExtendedCoverage, Norm, ExtendedNorm;
            public double AbsoluteDecrease, AbsoluteIncrease, RelativeDecrease, RelativeIncrease, ExtendedDecrease, ExtendedIncrease;
        }

        /// <summary>
        /// When the report was made, for which sources, and its title.
        /// </summary>
        private DateTime CreatedOn;
        private readonly List<Source> Sources = new List<Source>();
        private string Title;

        /// <summary>
        /// The selectors the averaging and maximum helpers cache on first use.
        /// </summary>
        private static Func<TimestampValuePair, double> PairValueSelector, PairValueSelectorTwo;
        private static Func<TimestampWithThreeValues, double> ThreeValueMaxSelector;
        private static Func<KeyWithThreeValues, double> KeyMaxSelector;

        /// <summary>
        /// The records of the period, the first of each slot of the given length from the start.
        /// </summary>
        private List<TimestampValuePair> FindPresentTimestamps(List<TimestampValuePair> data, TimeSpan slot)
        {
            return data.Where(p => p.Timestamp >= _startDate && p.Timestamp <= _endDate)
                .GroupBy(p => (p.Timestamp - _startDate).Ticks / slot.Ticks).Select(g => g.First()).ToList();
        }

        // The records of series recorded every interval hours, seconds or minutes, against which the
        // expected counts of 2-hour, 10-second and 10-minute records are compared.
        private List<TimestampValuePair> FindMissingTimestampsLong(List<TimestampValuePair> data, int interval) { return FindPresentTimestamps(data, TimeSpan.FromHours(interval)); }
        private List<TimestampValuePair> FindMissingTimestampsShort(List<TimestampValuePair> data, int interval) { return FindPresentTimestamps(data, TimeSpan.FromSeconds(interval)); }
        private List<TimestampValuePair> FindMissingTimestampsMedium(List<TimestampValuePair> data, int interval) { return FindPresentTimestamps(data, TimeSpan.FromMinutes(interval)); }

        /// <summary>
        /// The shares, in percent, of a series' records within nominal ± tolerance, of the records
        /// missing and of those beyond the band; the fallback shares where no record is found.
        /// </summary>
        private void CheckInterval(List<TimestampValuePair> data, double nominal, double tolerance, float fallback1, float fallback2, float fallback3,
            out float withinLimits, out float missing, out float outOfLimits, int interval, string timeElement)
        {
            CalculateSummaryValues(data, (float)(nominal - tolerance), (float)(nominal + tolerance), fallback1, fallback2, fallback3,
                out withinLimits, out missing, out outOfLimits, interval, timeElement);
        }

        /// <summary>
        /// The same shares for a CBM device's seconds (dataY) per frequency (dataX).
        /// </summary>
        private void CheckInterval(List<TimestampValuePair> dataX, List<TimestampValuePair> dataY, double nominal, double tolerance, float fallback1, float fallback2, float fallback3,
            out float withinLimits, out float missing, out float outOfLimits)
        {
            CalculateSummaryValuesFreqZenremex(dataX, dataY, (float)(nominal - tolerance), (float)(nominal + tolerance), fallback1, fallback2, fallback3,
                out withinLimits, out missing, out outOfLimits);
        }

        /// <summary>
        /// The limit, in percent of the nominal voltage, of a harmonic order up to 25, as the
        /// harmonics section checks it; orders without a limit get 100.
        /// </summary>
        private static float CalculateHarmonicFromLimit(int order)
        {
            switch (order)
            {
                case 1: case 3: case 7: return 5f;
                case 5: return 6f;
                case 9: case 23: case 25: return 1.5f;
                case 11: return 3.5f;
                case 13: return 3f;
                case 17: case 2: return 2f;
                case 4: return 1f;
                default: return order > 0 && order <= 25 ? 0.5f : 100f;
            }
        }

        /// <summary>
        /// Names and texts of the power-frequency section's tables and results.
        /// </summary>
        private static class PowerFrequencyTexts
        {
            internal const string FreqStart = "Power frequency";
            internal const string FreqDistr = "Power frequency distribution";
            internal const string Ok = "OK";
            internal const string OtherValues = "Other values";
            internal const string CalcModule = "En50160Builder";
        }

        /// <summary>
        /// The chart points of an interharmonics phase: its means, or the fallback points where it
        /// has none, with its maxima.
        /// </summary>
        private List<KeyWithThreeValues> MoveListIfNull(List<KeyValuePair<double, double>> meanList, List<KeyValuePair<double, double>> maxList, List<KeyValuePair<double, double>> fallback)
        {
            return CombineLists(meanList.Count > 0 ? meanList : fallback, maxList, null);
        }

        /// <summary>
        /// Whether the period ends after 2015, from when the harmonics up to the 49th order count.
        /// </summary>
        private static bool IsLaterThan2015(DateTime date)
        {
            return date.Year > 2015;
        }

        /// <summary>
        /// Names of the event summary's tables and of the trend table's columns.
        /// </summary>
        private static class DtoClasses
        {
            internal const string MrsTableName = "Mrs";
            internal const string MedianTableName = "Median";
            internal const string TrendTableName = "Trend";
            internal const string TrendCounterFieldName = "Counter";
            internal const string TrendTimeBaseFieldName = "TimeBase";
            internal const string TrendCategoryFieldName = "Category";
            internal const string TrendDurationFromPreviousFieldName = "DurationFromPrevious";
            internal const string TrendValueFieldName = "Value";
        }

        /// <summary>
        /// The trend table: per observation and phase, the seconds since the previous value and the
        /// value.
        /// </summary>
        private DataTable ConstructTrendTable(string tableName)
        {
            var table = new DataTable(tableName) { Locale = System.Globalization.CultureInfo.InvariantCulture };
            table.Columns.Add(DtoClasses.TrendCounterFieldName, typeof(int));
            table.Columns.Add(DtoClasses.TrendTimeBaseFieldName, typeof(string));
            table.Columns.Add(DtoClasses.TrendCategoryFieldName, typeof(int));
            table.Columns.Add(DtoClasses.TrendDurationFromPreviousFieldName, typeof(double));
            table.Columns.Add(DtoClasses.TrendValueFieldName, typeof(double));
            return table;
        }

        /// <summary>
        /// Whether the last harmonic checked kept within its limit (the summary tables' verdict).
        /// </summary>
        private bool _marSummaryVerdict;

        /// <summary>
        /// The channels of an observation (@p0) that measure the given quantity (@p1) with the given
        /// characteristic (@p2) and quantity type (@p3), with one row per series definition.
        /// </summary>
        private const string GetDataInfosSqlStatement =
            "SELECT ci.FileId, ci.ContainerId, ci.DataSourceId, ci.ObservationId, cd.ChannelName, cd.Phase, cd.QuantityMeasured, cd.QuantityType, " +
            "sd.QuantityCharacteristic, sd.QuantityUnits AS QuantityUnit, sd.ValueType " +
            "FROM ChannelInstance ci " +
            "JOIN PqdifChannelDefinition cd ON cd.FileId = ci.FileId AND cd.ContainerId = ci.ContainerId AND cd.DataSourceId = ci.DataSourceId AND cd.Id = ci.ChannelDefinitionId " +
            "JOIN dlm_pqdif2.SeriesDefinition sd ON sd.FileId = cd.FileId AND sd.ContainerID = cd.ContainerId AND sd.DataSourceID = cd.DataSourceId AND sd.ChannelDefinitionID = cd.Id " +
            "WHERE ci.ObservationId = @p0 AND cd.QuantityMeasured = @p1 AND sd.QuantityCharacteristic = @p2 AND cd.QuantityType = @p3";

        /// <summary>
        /// The series instances of one channel's series: quantity type (@p0), observation (@p1),
        /// characteristic (@p2), value type (@p3), phase (@p4), unit (@p5), quantity measured (@p6),
        /// data source (@p7) and container (@p8).
        /// </summary>
        private const string GetDataInfoSeriesSqlStatement =
            "SELECT si.* FROM PqdifSeriesInstances si " +
            "JOIN PqdifChannelDefinition cd ON cd.FileId = si.FileId AND cd.ContainerId = si.ContainerId AND cd.DataSourceId = si.DataSourceId AND cd.Id = si.ChannelDefinitionId " +
            "JOIN dlm_pqdif2.SeriesDefinition sd ON sd.FileId = si.FileId AND sd.ContainerID = si.ContainerId AND sd.DataSourceID = si.DataSourceId AND sd.ChannelDefinitionID = si.ChannelDefinitionId AND sd.ID = si.SeriesDefinitionId " +
            "WHERE cd.QuantityType = @p0 AND si.ObservationId = @p1 AND sd.QuantityCharacteristic = @p2 AND sd.ValueType = @p3 AND cd.Phase = @p4 " +
            "AND sd.QuantityUnits = @p5 AND cd.QuantityMeasured = @p6 AND si.DataSourceId = @p7 AND si.ContainerId = @p8";

        /// <summary>
        /// Texts of the event summary's errors.
        /// </summary>
        private static class Texts
        {
            internal const string BuildEventSummaryTablesFailed = "Building the event summary tables failed ({0}): {1}";
            internal const string HarmonicOrInterharmonics = "Only harmonics or interharmonics can be read.";
        }

        private static class ErrorGroups
        {
            internal const string Pdf = "Pdf";
        }

        /// <summary>
        /// Column names of the report's tables.
        /// </summary>
        private static class Localize
        {
            internal const string EnergyImbalance_HeaderProbability = "Probability";
            internal const string EnergyImbalance_HeaderLevel2 = "Level2";
            internal const string EnergyImbalance_HeaderPercent = "Percent";
            internal const string EventDevice_HeaderChannel = "Channel";
            internal const string EventDevice_HeaderSeries = "Series";
            internal const string ReportEN50160_Title = "EN 50160";
        }

        /// <summary>
        /// A channel of the source with one of its series, and the setting the channel is measured
        /// with: the rows the series filters of the builder select from.
        /// </summary>
        internal class ChannelSeriesPair<TChannel, TSeries>
        {
            public TChannel Channel { get; set; }
            public TSeries Series { get; set; }
        }

        internal class ChannelSeriesSettingJoin<TChannelSeries, TSetting>
        {
            public TChannelSeries ChannelSeries { get; set; }
            public TSetting Setting { get; set; }
        }

        private void InitValues()
        {
            En50160Data = new En50160 { Source = _source };
            _errorBuilder = new StringBuilder();
            // Stored values may carry a decimal comma; they are read with a decimal point.
            _convSep1 = ",";
            _convSep2 = ".";
            var table = new DataTable(ReportTableName);
            table.Columns.Add("Kind", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(object));
            table.Columns.Add("Lower", typeof(double));
            table.Columns.Add("Upper", typeof(double));
            table.Columns.Add("LowerTolerance", typeof(double));
            table.Columns.Add("UpperTolerance", typeof(double));
            DataTables = new DataSet(ReportTableName);
            DataTables.Tables.Add(table);
        }

        /// <summary>
        /// The voltage dips (sags) and swells among the observations, for the dip and swell report.
        /// </summary>
        public List<Observation> ObservationsVoltageDipSwell
        {
            get { return _observations.Where(o => DipSwellCategories.Contains(o.DisturbanceCategory)).ToList(); }
        }

        private static readonly DisturbanceCategory[] DipSwellCategories =
        {
            DisturbanceCategory.ShortDurationInstantSag, DisturbanceCategory.ShortDurationInstantSwell,
            DisturbanceCategory.ShortDurationMomentarySag, DisturbanceCategory.ShortDurationMomentarySwell,
            DisturbanceCategory.ShortDurationTemporarySag, DisturbanceCategory.ShortDurationTemporarySwell,
            DisturbanceCategory.LongDurationSag, DisturbanceCategory.LongDurationSwell
        };

        /// <summary>
        /// The dips and swells as one table for the dip and swell report.
        /// </summary>
        public DataSet ToDataSetVoltageDipSwellReport()
        {
            var table = new DataTable("VoltageDipSwell");
            table.Columns.Add("ObservationName", typeof(string));
            table.Columns.Add("DisturbanceCategory", typeof(string));
            table.Columns.Add("TimeStart", typeof(DateTime));
            table.Columns.Add("TimeEnd", typeof(DateTime));
            table.Columns.Add("Duration", typeof(TimeSpan));
            table.Columns.Add("VoltageMin", typeof(double));
            table.Columns.Add("VoltageMax", typeof(double));
            foreach (var o in ObservationsVoltageDipSwell)
                table.Rows.Add(o.ObservationName, o.DisturbanceCategory.ToString(), o.TimeStart, o.TimeEnd, o.Duration, o.VoltageMin, o.VoltageMax);
            var dataSet = new DataSet("VoltageDipSwell");
            dataSet.Tables.Add(table);
            return dataSet;
        }

        private DataRow CreateRow(string kind, string name, object value, double lower, double upper, double lowerTolerance, double upperTolerance)
        {
            var row = Report.NewRow();
            row["Kind"] = kind;
            row["Name"] = name;
            row["Value"] = value ?? DBNull.Value;
            row["Lower"] = lower;
            row["Upper"] = upper;
            row["LowerTolerance"] = lowerTolerance;
            row["UpperTolerance"] = upperTolerance;
            return row;
        }

        private DataRow CreateProfileRow(string name, object value, double lower, double upper, double lowerTolerance, double upperTolerance)
        {
            return CreateRow("Profile", name, value, lower, upper, lowerTolerance, upperTolerance);
        }

        private DataRow CreateLimitRow(string name, object value, double lower, double upper, double lowerTolerance, double upperTolerance)
        {
            return CreateRow("Limit", name, value, lower, upper, lowerTolerance, upperTolerance);
        }

        private DataRow CreateHeaderRow(string name, object value)
        {
            return CreateRow("Header", name, value, 0d, 0d, 0d, 0d);
        }

        /// <summary>
        /// The names of the builder's tasks, as its progress announces them.
        /// </summary>
        private static class Resources
        {
            internal const string CheckSelection = "Check selection";
            internal const string DeviceInformation = "Device information";
            internal const string MeasurementSystem = "Measurement system";
            internal const string SummaryTable = "Recording intervals";
            internal const string AggregatedInterruptSummaryTable = "Limit values";
            internal const string ProceduralInformation = "Summary values";
            internal const string ParameterTrendChart = "Power frequency";
            internal const string AggregatedMeasurementSummaryTable = "Voltage variations";
            internal const string EventDurationCurveAmplitudeRise = "Long-term flicker";
            internal const string EventDurationCurveAmplitudeDip = "Voltage unbalance";
            internal const string EventDurationCurveDurationInterruption = "Total harmonic distortion";
            internal const string Events = "Harmonics";
            internal const string AmplitudeTables = "Interharmonics";
            internal const string DataQualityFileLog = "Events";
            internal const string Completed = "Completed";
            internal const string TitleError = "Error";
            internal const string CalcDataForEn50160FailedMessage = "Calculating the EN 50160 data failed";
            internal const string ErrorBuildingLongTermFlicker = "Error building the long-term flicker";
            internal const string ErrorBuildingVoltageImbalance = "Error building the voltage unbalance";
        }

        /// <summary>
        /// The names the builder's errors are published under.
        /// </summary>
        private static class AppNames
        {
            internal const string CommonEn50160Builder = "En50160Builder";
            internal const string BuildDeviceInformation = "BuildDeviceInformation";
            internal const string BuildMeasurementSystem = "BuildMeasurementSystem";
        }
    }

    /// <summary>
    /// The compliance state of an EN 50160 result.
    /// </summary>
    public static class CheckComplianceExtensions
    {
        /// <summary>
        /// Compliant while no section has failed the result.
        /// </summary>
        public static bool CheckCompliance(En50160 result)
        {
            return result.Passed;
        }

        /// <summary>
        /// Records a state other than OK; a limit violation fails the result.
        /// </summary>
        public static void RaiseCheckComplianceEvent(this En50160 result, En50160Status status)
        {
            result.Status = status;
            if (status == En50160Status.LimitViolation) result.Passed = false;
        }
    }

    /// <summary>
    /// The builder's trace, written only while tracing is on.
    /// </summary>
    internal static class SimpleLogHelper
    {
        internal static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal static class Logger
    {
        internal static void SendFinalInformation(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    internal static class SmartApp
    {
        /// <summary>
        /// Waits the given milliseconds.
        /// </summary>
        internal static void Delay(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }

    /// <summary>
    /// The builder's texts, named by id. They lived in the hidden string table, so every text reads
    /// as empty.
    /// </summary>
    internal enum StrId
    {
        SMARTEN50160BUILDER_EVENTAGGREGATOR_NULL,
        SMARTEN50160BUILDER_OBSERVATIONS_NULL,
        SMARTEN50160BUILDER_OBSERVATIONS_COUNT_ZERO,
        SMARTEN50160BUILDER_BEFOREENDBUILDING
    }

    internal static class Res
    {
        internal static string Get(StrId id)
        {
            return string.Empty;
        }
    }
}
