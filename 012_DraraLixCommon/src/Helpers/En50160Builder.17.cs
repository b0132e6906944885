using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// The state the pieces share, set up for each builder: a fresh result for the source, the
    /// nominal values and the physical connection of the measured monitor settings; and the dip
    /// and swell data the reports view hands to the report.
    /// </summary>
    public partial class En50160Builder
    {
        private void InitValues()
        {
            En50160Data = new En50160 { Source = _source, Passed = true };
            _errorBuilder = new StringBuilder();
            // Stored values may carry a decimal comma; they are read with a decimal point.
            _convSep1 = ",";
            _convSep2 = ".";
            _traceEnabled = string.Equals(Environment.GetEnvironmentVariable("draralix_verbose_configure"), "on", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The nominal voltage, current and frequency and the physical connection come from the
        /// first monitor setting of the observations that states them; the 230 V / 50 Hz defaults
        /// stay where none does.
        /// </summary>
        private void LoadVoltageFrequency(Source source)
        {
            var settings = _observations.Select(o => o.MonitorSetting).Where(m => m != null).ToList();
            var voltage = settings.FirstOrDefault(m => m.NominalVoltage.HasValue);
            if (voltage != null) _nominalVoltage = voltage.NominalVoltage.Value;
            var frequency = settings.FirstOrDefault(m => m.NominalFrequency.HasValue);
            if (frequency != null) _nominalFrequency = frequency.NominalFrequency.Value;
            var current = settings.FirstOrDefault(m => m.NominalCurrent.HasValue);
            if (current != null) _nominalCurrent = current.NominalCurrent.Value;
            var connection = settings.FirstOrDefault(m => m.SettingPhysicalConnection.HasValue);
            if (connection != null) _physicalConnection = connection.SettingPhysicalConnection.Value;
        }

        /// <summary>
        /// The measured voltage series the sections check, taken from the observations' channels:
        /// the average RMS voltage, long-term flicker (Plt) and total harmonic distortion of each
        /// phase and the average negative-sequence unbalance, within the period.
        /// </summary>
        private void LoadMeasuredSeries()
        {
            _voltageVariationsU1 = GetVoltageSeries(Phase.AN, QuantityCharacteristic.RMS);
            _voltageVariationsU2 = GetVoltageSeries(Phase.BN, QuantityCharacteristic.RMS);
            _voltageVariationsU3 = GetVoltageSeries(Phase.CN, QuantityCharacteristic.RMS);
            _flickerU1 = GetVoltageSeries(Phase.AN, QuantityCharacteristic.FlickerPLT);
            _flickerU2 = GetVoltageSeries(Phase.BN, QuantityCharacteristic.FlickerPLT);
            _flickerU3 = GetVoltageSeries(Phase.CN, QuantityCharacteristic.FlickerPLT);
            _voltageUnbalance = GetVoltageSeries(null, QuantityCharacteristic.S2S1);
            thdVoltagePhase1 = GetVoltageSeries(Phase.AN, QuantityCharacteristic.TotalThd);
            thdVoltagePhase2 = GetVoltageSeries(Phase.BN, QuantityCharacteristic.TotalThd);
            thdVoltagePhase3 = GetVoltageSeries(Phase.CN, QuantityCharacteristic.TotalThd);
        }

        private List<TimestampValuePair> GetVoltageSeries(Phase? phase, QuantityCharacteristic characteristic)
        {
            return _observations
                .Where(o => o.ChannelInstances != null)
                .SelectMany(o => o.ChannelInstances)
                .Where(c => c.ChannelDefinition != null && c.SeriesInstances != null
                            && c.ChannelDefinition.QuantityMeasured == QuantityMeasured.Voltage
                            && (phase == null || c.ChannelDefinition.Phase == phase.Value))
                .SelectMany(c => c.SeriesInstances)
                .Where(s => s.SeriesDefinition != null && s.SeriesValues != null
                            && s.SeriesDefinition.QuantityCharacteristic == characteristic
                            && s.SeriesDefinition.ValueType == SeriesValueType.Average)
                .SelectMany(s => s.SeriesValues)
                .Where(v => v.Timestamp >= _startDate && v.Timestamp <= _endDate)
                .Select(v => new TimestampValuePair(v.Timestamp, double.Parse(v.Value.Replace(_convSep1, _convSep2), CultureInfo.InvariantCulture)))
                .OrderBy(p => p.Timestamp)
                .ToList();
        }

        /// <summary>
        /// The voltage dips (sags) and swells among the observations, for the dip and swell
        /// report.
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
        /// The dips and swells as one table for the report, kept in DataTables.
        /// </summary>
        public DataSet ToDataSetVoltageDipSwellReport()
        {
            var table = new DataTable("VoltageDipSwell");
            table.Columns.Add("ObservationName", typeof(string));
            table.Columns.Add("DisturbanceCategory", typeof(string));
            table.Columns.Add("TimeStart", typeof(DateTime));
            table.Columns.Add("TimeEnd", typeof(DateTime));
            table.Columns.Add("DurationSeconds", typeof(double));
            table.Columns.Add("VoltageMin", typeof(double));
            table.Columns.Add("VoltageMax", typeof(double));
            foreach (var o in ObservationsVoltageDipSwell)
                table.Rows.Add(o.ObservationName, o.DisturbanceCategory.ToString(), o.TimeStart, o.TimeEnd, o.Duration.TotalSeconds, o.VoltageMin, o.VoltageMax);
            var dataSet = new DataSet("En50160");
            dataSet.Tables.Add(table);
            DataTables = dataSet;
            return dataSet;
        }
    }

    /// <summary>
    /// The builder's trace: written only while tracing is on.
    /// </summary>
    internal static class SimpleLogHelper
    {
        internal static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }

    /// <summary>
    /// The builder's own texts, named by id; the text of an id is its name.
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
            return id.ToString();
        }
    }
}
