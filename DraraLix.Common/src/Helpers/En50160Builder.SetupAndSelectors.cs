/*
 * Builds the DataTables and helper delegates the EN 50160 builder works with, and sets the
 * builder's starting state. The table factories give each table invariant-culture formatting, and
 * some column headers come from Localize strings. SetTrace, SetSeperators and Initialize fill
 * instance fields from the machine environment, the invariant culture and the first entry of
 * _observations. The static and instance helpers are small predicates and selectors for LINQ
 * queries: phase and quantity filters, bucket averaging relative to _startDate, per-group maxima
 * and a period check against _startDate and _endDate. Each method logs its arguments and locals
 * through ExceptionLogger and then rethrows with a bare throw, so callers still get the original
 * exception and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using App.Markers;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using Source = DraraLix.DataLayer.DataClasses.Source;
using DataRowVersion = System.Data.DataRowVersion;
using SettingPhysicalConnection = DraraLix.DataLayer.Helpers.SettingPhysicalConnection;

namespace DraraLix.Common.Helpers {
    public partial class En50160Builder {

        /// <summary>
        /// Returns a four-column table of doubles with one row per list item, copying Key, Value1,
        /// Value2 and Value3 in that order. When the list is null or empty, it adds two all-zero
        /// rows keyed by fallback1 and fallback2, so the table is never empty. For example,
        /// fallbacks 0 and 100 give rows (0,0,0,0) and (100,0,0,0).
        /// </summary>
        System.Data.DataTable CreateDataTableItic(string tableName, List<KeyWithThreeValues> list, double fallback1, double fallback2) {
            System.Data.DataTable returnTable = null;
            KeyWithThreeValues itic = null;
            System.Data.DataRow row = null;
            System.Data.DataRow newRowFallback = null;
            System.Data.DataTable ic = null;
            try {
                ic = new System.Data.DataTable();
                ic.TableName = tableName;
                // The invariant locale keeps the table's formatting and comparisons the same on
                // every machine culture.
                ic.Locale = System.Globalization.CultureInfo.InvariantCulture;
                returnTable = ic;
                returnTable.Columns.Add("Id", typeof(double));
                // Row cells below are addressed by these same Localize strings, so a header must
                // be renamed in both places together.
                returnTable.Columns.Add(Localize.EnergyImbalance_HeaderProbability, typeof(double));
                returnTable.Columns.Add(Localize.EnergyImbalance_HeaderLevel2, typeof(double));
                returnTable.Columns.Add(Localize.EnergyImbalance_HeaderPercent, typeof(double));

                // Null and empty lists both take the fallback branch.
                if (list != null && list.Count > 0) {

                    foreach (KeyWithThreeValues t in list) {
                        itic = t;
                        row = returnTable.NewRow();
                        row["Id"] = itic.Key;
                        row[Localize.EnergyImbalance_HeaderProbability] = itic.Value1;
                        row[Localize.EnergyImbalance_HeaderLevel2] = itic.Value2;
                        row[Localize.EnergyImbalance_HeaderPercent] = itic.Value3;
                        returnTable.Rows.Add(row);
                    }
                } else {
                    // if no data exists, then add rows with zero data
                    newRowFallback = returnTable.NewRow();
                    newRowFallback["Id"] = fallback1;
                    newRowFallback[Localize.EnergyImbalance_HeaderProbability] = 0d;
                    newRowFallback[Localize.EnergyImbalance_HeaderLevel2] = 0d;
                    newRowFallback[Localize.EnergyImbalance_HeaderPercent] = 0d;
                    returnTable.Rows.Add(newRowFallback);

                    newRowFallback = returnTable.NewRow();
                    newRowFallback["Id"] = fallback2;
                    newRowFallback[Localize.EnergyImbalance_HeaderProbability] = 0d;
                    newRowFallback[Localize.EnergyImbalance_HeaderLevel2] = 0d;
                    newRowFallback[Localize.EnergyImbalance_HeaderPercent] = 0d;
                    returnTable.Rows.Add(newRowFallback);
                }

                return returnTable;
            } catch (Exception ex) {
                // Logs every local, including a partly filled table, before rethrowing.
                ExceptionLogger.Error(ex, this, tableName, list, fallback1, fallback2, returnTable, itic, row, newRowFallback, ic);
                throw;
            }
        }

        /// <summary>
        /// Returns one row per observation, with Id set to the observation's list index. Because Id
        /// is the index, it is unique and never clashes with the primary key. A null or empty list
        /// gives a table with columns but no rows. "Measured100%" receives VoltageMax and
        /// "Measured10%" receives VoltageMin.
        /// </summary>
        System.Data.DataTable CreateDataTableObservations(string tableName, List<Observation> list) {
            System.Data.DataTable returnTable = null;
            System.Data.DataColumn[] key = null;
            int i = 0;
            Observation readObservation = null;
            System.Data.DataRow newRow = null;
            System.Data.DataTable observations = null;
            try {
                observations = new System.Data.DataTable();
                returnTable = observations;
                returnTable.TableName = tableName;
                returnTable.Locale = System.Globalization.CultureInfo.InvariantCulture;
                returnTable.Columns.Add("Id", typeof(int));
                returnTable.Columns.Add(Localize.EventDevice_HeaderChannel, typeof(string));
                returnTable.Columns.Add(Localize.EventDevice_HeaderSeries, typeof(string));
                returnTable.Columns.Add("StartDate", typeof(DateTime));
                returnTable.Columns.Add("Duration", typeof(TimeSpan));
                returnTable.Columns.Add("EndDate", typeof(DateTime));
                returnTable.Columns.Add("Measured100%", typeof(double));
                returnTable.Columns.Add("Measured10%", typeof(double));
                // Making Id the primary key allows Rows.Find by Id and makes a duplicate Id throw
                // a ConstraintException on Rows.Add.
                key = new System.Data.DataColumn[1];
                key[0] = returnTable.Columns["Id"];
                returnTable.PrimaryKey = key;

                if (list != null && list.Count > 0) {

                    for (i = 0; i < list.Count; i++) {
                        readObservation = list[i];
                        newRow = returnTable.NewRow();
                        newRow["Id"] = i;
                        // Channel and series text are read through list[i], which is the same
                        // object as readObservation.
                        newRow[Localize.EventDevice_HeaderChannel] = list[i].TriggerChannelNames;
                        newRow[Localize.EventDevice_HeaderSeries] = list[i].ObservationName;
                        newRow["StartDate"] = readObservation.TimeStart;
                        newRow["Duration"] = readObservation.Duration;
                        newRow["EndDate"] = readObservation.TimeEnd;
                        newRow["Measured100%"] = readObservation.VoltageMax;
                        newRow["Measured10%"] = readObservation.VoltageMin;
                        returnTable.Rows.Add(newRow);
                    }
                }

                return returnTable;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, tableName, list, returnTable, key, i, readObservation, newRow, observations);
                throw;
            }
        }

        /// <summary>
        /// Returns only the schema for the graph table and adds no rows, so the caller must fill
        /// it. Note that "Date" is stored as a string, not a DateTime.
        /// </summary>
        System.Data.DataTable CreateDataTableObservationsGraphData(string tableName) {
            System.Data.DataTable returnTable = null;
            System.Data.DataTable graphData = null;
            try {
                graphData = new System.Data.DataTable();
                graphData.TableName = tableName;
                graphData.Locale = System.Globalization.CultureInfo.InvariantCulture;
                returnTable = graphData;
                returnTable.Columns.Add("Id", typeof(int));
                returnTable.Columns.Add("Date", typeof(string));
                returnTable.Columns.Add("NumEvents", typeof(int));
                returnTable.Columns.Add("Event Limit", typeof(double));

                returnTable.Columns.Add("Unattenuated Line", typeof(double));

                return returnTable;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, tableName, returnTable, graphData);
                throw;
            }
        }

        /// <summary>
        /// Turns tracing on when the machine-level variable SC_TraceEnabled contains "true" in any
        /// letter case, for example "TRUE" or "true;verbose". The method only ever sets the field
        /// to true. An unset variable, or one without "true", leaves _traceEnabled at whatever
        /// value it already had.
        /// </summary>
        void SetTrace() {
            string strTraceEnabled = null;
            try {
                strTraceEnabled = Environment.GetEnvironmentVariable("SC_TraceEnabled", EnvironmentVariableTarget.Machine);
                if (strTraceEnabled != null && strTraceEnabled.ToLower().Contains("true")) {
                    _traceEnabled = true;
                }
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, strTraceEnabled);
                throw;
            }
        }

        /// <summary>
        /// Picks the two separator strings from the invariant culture's decimal separator.
        /// Invariant culture uses ".", so _convSep1 becomes "," and _convSep2 becomes ".".
        /// </summary>
        void SetSeperators() {
            string decimalSeparator = null;
            try {
                decimalSeparator = System.Globalization.CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator;
                if (decimalSeparator.Contains(".")) {
                    _convSep1 = ",";
                    _convSep2 = ".";
                } else {
                    _convSep1 = ".";
                    _convSep2 = ",";
                }
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, decimalSeparator);
                throw;
            }
        }

        /// <summary>
        /// Copies builder settings from _observations[0].MonitorSetting, so _observations must
        /// already hold at least one entry. Otherwise the indexer throws, and the exception is
        /// logged and rethrown. Each nominal value replaces its field only when it is non-null and
        /// greater than zero. For example, a NominalVoltage of 230 sets _nominalVoltage to 230,
        /// while null or 0 keeps the field's existing value.
        /// </summary>
        void Initialize(Source source) {
            double? firstNomVoltage = null;
            double? firstNomCurrent = null;
            double? firstNomFrequency = null;
            try {
                // When the setting has no physical connection, the type's default value is used
                // instead.
                _physicalConnection = _observations[0].MonitorSetting.SettingPhysicalConnection ?? default(SettingPhysicalConnection);

                // The creation time is local machine time, not UTC.
                CreatedOn = DateTime.Now;
                // Sources.Add appends, so calling Initialize twice lists the source twice.
                Sources.Add(source);
                Title = Localize.ReportEN50160_Title;
                // The four harmonic lists are recreated here, which discards anything collected
                // before.
                _harmonicsMeanList = new List<KeyValuePair<double, double>>();
                _harmonicsMaxList = new List<KeyValuePair<double, double>>();
                _interharmonicsMeanList = new List<KeyValuePair<double, double>>();
                _interharmonicsMaxList = new List<KeyValuePair<double, double>>();
                firstNomVoltage = _observations[0].MonitorSetting.NominalVoltage;
                if (firstNomVoltage != null && firstNomVoltage > 0) {
                    _nominalVoltage = (double)firstNomVoltage;
                }
                firstNomCurrent = _observations[0].MonitorSetting.NominalCurrent;
                if (firstNomCurrent != null && firstNomCurrent > 0) {
                    _nominalCurrent = (double)firstNomCurrent;
                }
                firstNomFrequency = _observations[0].MonitorSetting.NominalFrequency;
                if (firstNomFrequency != null && firstNomFrequency > 0) {
                    _nominalFrequency = (double)firstNomFrequency;
                }

                // Both brand and model must match exactly, including letter case.
                if (source.Brand == "CBM" && source.Model == "CBMpq") {
                    _isCbmPqDevice = true;
                }
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, source, firstNomVoltage, firstNomCurrent, firstNomFrequency);
                throw;
            }
        }

        /// <summary>
        /// Returns the channel's SeriesDefinitions collection as it is, without copying or
        /// filtering.
        /// </summary>
        static IEnumerable<SeriesDefinition> GetSeriesDefinitions(ChannelDefinition channel) {
            try {
                return channel.SeriesDefinitions;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, channel);
                throw;
            }
        }

        /// <summary>
        /// All four filters below require an Average value type. Each one matches a single phase,
        /// quantity and unit, and every condition must hold. This one accepts only phase AN voltage
        /// series measured in volts.
        /// </summary>
        static bool IsPhaseOneVoltageFilter(ChannelSeriesSettingJoin<ChannelSeriesPair<ChannelDefinition, SeriesDefinition>, ChannelSetting> item) {
            try {
                return item.ChannelSeries.Channel.Phase == Phase.AN
                    && item.ChannelSeries.Series.ValueType == SeriesValueType.Average
                    && item.ChannelSeries.Channel.QuantityMeasured == QuantityMeasured.Voltage
                    && item.ChannelSeries.Series.QuantityUnits == QuantityUnit.Volts;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, item);
                throw;
            }
        }

        /// <summary>
        /// Matches phase Total, not a single phase, for current series measured in amps.
        /// </summary>
        static bool IsPhaseZeroCurrentFilter(ChannelSeriesSettingJoin<ChannelSeriesPair<ChannelDefinition, SeriesDefinition>, ChannelSetting> item) {
            try {
                return item.ChannelSeries.Channel.Phase == Phase.Total
                    && item.ChannelSeries.Series.ValueType == SeriesValueType.Average
                    && item.ChannelSeries.Channel.QuantityMeasured == QuantityMeasured.Current
                    && item.ChannelSeries.Series.QuantityUnits == QuantityUnit.Amps;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, item);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other filters, this one checks the series' QuantityCharacteristic instead of
        /// the channel's QuantityMeasured.
        /// </summary>
        static bool IsPhaseOneFrequencyFilter(ChannelSeriesSettingJoin<ChannelSeriesPair<ChannelDefinition, SeriesDefinition>, ChannelSetting> item) {
            try {
                return item.ChannelSeries.Channel.Phase == Phase.AN
                    && item.ChannelSeries.Series.ValueType == SeriesValueType.Average
                    && item.ChannelSeries.Series.QuantityCharacteristic == QuantityCharacteristic.Frequency
                    && item.ChannelSeries.Series.QuantityUnits == QuantityUnit.Hertz;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, item);
                throw;
            }
        }

        /// <summary>
        /// Accepts only phase AN power series measured in watts.
        /// </summary>
        static bool IsPhaseOnePowerFilter(ChannelSeriesSettingJoin<ChannelSeriesPair<ChannelDefinition, SeriesDefinition>, ChannelSetting> item) {
            try {
                return item.ChannelSeries.Channel.Phase == Phase.AN
                    && item.ChannelSeries.Series.ValueType == SeriesValueType.Average
                    && item.ChannelSeries.Channel.QuantityMeasured == QuantityMeasured.Power
                    && item.ChannelSeries.Series.QuantityUnits == QuantityUnit.Watts;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, item);
                throw;
            }
        }

        /// <summary>
        /// Returns the raw value of the pair.
        /// </summary>
        static double GetPairValue(TimestampValuePair pair) {
            try {
                return pair.Value;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, pair);
                throw;
            }
        }

        /// <summary>
        /// Returns the signed Value with no absolute value taken, so -3.2 stays -3.2.
        /// </summary>
        static double GetPairMagnitude(TimestampValuePair pair) {
            try {
                return pair.Value;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, pair);
                throw;
            }
        }

        /// <summary>
        /// A null ChannelInstances list counts as empty and returns false, not an exception.
        /// </summary>
        static bool HasPositiveCount(Observation observation) {
            try {
                return observation.ChannelInstances != null && observation.ChannelInstances.Count > 0;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, observation);
                throw;
            }
        }

        /// <summary>
        /// True only for voltage on phase AN, BN or CN. Every other phase, and every other
        /// quantity, is rejected.
        /// </summary>
        static bool IsMeasuredPhaseQuantity(DataInfo info) {
            try {
                return info.QuantityMeasured == QuantityMeasured.Voltage
                    && (info.Phase == Phase.AN || info.Phase == Phase.BN || info.Phase == Phase.CN);
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, info);
                throw;
            }
        }

        /// <summary>
        /// The group key is a 10-minute bucket index counted from _startDate. For example, key 3
        /// gives _startDate plus 30 minutes. The value is the mean of the group's values, so 220,
        /// 230 and 240 give 230. PairValueSelector is assigned on first use and reused after that.
        /// An empty group would make Average throw.
        /// </summary>
        TimestampValuePair BuildAveragedPair(IGrouping<int, TimestampValuePair> group) {
            TimestampValuePair pair = null;
            try {
                pair = new TimestampValuePair();
                pair.Timestamp = _startDate.AddMinutes(group.Key * 10);
                if (PairValueSelector == null) {
                    PairValueSelector = GetPairValueForAverage;
                }
                pair.Value = group.Average(PairValueSelector);
                return pair;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, group, pair);
                throw;
            }
        }

        /// <summary>
        /// Acts as the default selector for BuildAveragedPair and passes Value through unchanged.
        /// </summary>
        static double GetPairValueForAverage(TimestampValuePair pair) {
            try {
                return pair.Value;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, pair);
                throw;
            }
        }

        /// <summary>
        /// Works like BuildAveragedPair, but the key counts 10-second buckets. Key 3 gives
        /// _startDate plus 30 seconds, and the value is still the group mean.
        /// </summary>
        TimestampValuePair BuildOffsetAveragedPair(IGrouping<int, TimestampValuePair> group) {
            TimestampValuePair pair = null;
            try {
                pair = new TimestampValuePair();
                pair.Timestamp = _startDate.AddSeconds(group.Key * 10);
                if (PairValueSelectorTwo == null) {
                    PairValueSelectorTwo = GetPairValueForOffset;
                }
                pair.Value = group.Average(PairValueSelectorTwo);
                return pair;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, group, pair);
                throw;
            }
        }

        /// <summary>
        /// Acts as the default selector for BuildOffsetAveragedPair and returns Value unchanged.
        /// </summary>
        static double GetPairValueForOffset(TimestampValuePair pair) {
            try {
                return pair.Value;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, pair);
                throw;
            }
        }

        /// <summary>
        /// Keeps the group's timestamp and takes the maximum of each value independently. The
        /// result can therefore combine fields from different items. For example, items (1,5,2) and
        /// (4,0,3) give (4,5,3). ThreeValueMaxSelector is assigned lazily on first call.
        /// </summary>
        static TimestampWithThreeValues BuildMaxTimestampValues(IGrouping<DateTime, TimestampWithThreeValues> group) {
            TimestampWithThreeValues values = null;
            try {
                values = new TimestampWithThreeValues();
                values.Timestamp = group.Key;
                if (ThreeValueMaxSelector == null) {
                    ThreeValueMaxSelector = GetThreeValueMax;
                }
                values.Value1 = group.Max(ThreeValueMaxSelector);
                values.Value2 = group.Max(c => c.Value2);
                values.Value3 = group.Max(c => c.Value3);
                return values;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, group, values);
                throw;
            }
        }

        /// <summary>
        /// Acts as the default selector for Value1 in BuildMaxTimestampValues.
        /// </summary>
        static double GetThreeValueMax(TimestampWithThreeValues values) {
            try {
                return values.Value1;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, values);
                throw;
            }
        }

        /// <summary>
        /// Keeps the group's double key and maximises Value1, Value2 and Value3 separately,
        /// following the same rules as BuildMaxTimestampValues.
        /// </summary>
        static KeyWithThreeValues BuildMaxKeyValues(IGrouping<double, KeyWithThreeValues> group) {
            KeyWithThreeValues values = null;
            try {
                values = new KeyWithThreeValues();
                values.Key = group.Key;
                if (KeyMaxSelector == null) {
                    KeyMaxSelector = GetKeyValue;
                }
                values.Value1 = group.Max(KeyMaxSelector);
                values.Value2 = group.Max(c => c.Value2);
                values.Value3 = group.Max(c => c.Value3);
                return values;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, group, values);
                throw;
            }
        }

        /// <summary>
        /// Acts as the default selector for Value1 in BuildMaxKeyValues. It returns Value1, not the
        /// key.
        /// </summary>
        static double GetKeyValue(KeyWithThreeValues values) {
            try {
                return values.Value1;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, values);
                throw;
            }
        }

        /// <summary>
        /// Returns the instance's SeriesValues collection as it is.
        /// </summary>
        static IEnumerable<SeriesValue> GetSeriesValues(SeriesInstance instance) {
            try {
                return instance.SeriesValues;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, instance);
                throw;
            }
        }

        /// <summary>
        /// Both bounds are inclusive, so a value stamped exactly at _startDate or _endDate is kept.
        /// </summary>
        bool IsWithinPeriod(SeriesValue val) {
            try {
                return val.Timestamp >= _startDate && val.Timestamp <= _endDate;
            } catch (Exception ex) {
                ExceptionLogger.Error(ex, this, val);
                throw;
            }
        }

        /// <summary>
        /// All five methods compute the same thing: the seconds from data[index] to pair, which is
        /// positive when pair is later. For example, 12:00:30 against 12:00:00 gives 30. The data
        /// field must be set before any call. An index outside data throws, and the exception is
        /// logged and rethrown.
        /// </summary>
        internal sealed class RelativeTimeCalculator {
            /// <summary>
            /// This field has no initializer and is null until assigned.
            /// </summary>
            public List<TimestampValuePair> data;

            public double ElapsedSecondsToRecord(TimestampValuePair pair, int index) {
                try {
                    return (pair.Timestamp - data[index].Timestamp).TotalSeconds;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair, index);
                    throw;
                }
            }

            public double ElapsedSecondsToSample(TimestampValuePair pair, int index) {
                try {
                    return (pair.Timestamp - data[index].Timestamp).TotalSeconds;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair, index);
                    throw;
                }
            }

            public double ElapsedSecondsToEntry(TimestampValuePair pair, int index) {
                try {
                    return (pair.Timestamp - data[index].Timestamp).TotalSeconds;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair, index);
                    throw;
                }
            }

            public double ElapsedSecondsToPoint(TimestampValuePair pair, int index) {
                try {
                    return (pair.Timestamp - data[index].Timestamp).TotalSeconds;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair, index);
                    throw;
                }
            }

            public double ElapsedSecondsToValue(TimestampValuePair pair, int index) {
                try {
                    return (pair.Timestamp - data[index].Timestamp).TotalSeconds;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair, index);
                    throw;
                }
            }
        }

        /// <summary>
        /// The comparisons are strict, so a value equal to either limit counts as inside. With
        /// limits 207 and 253, 207 gives false and 206.9 gives true. The float limits are widened
        /// to double for the comparison.
        /// </summary>
        internal sealed class LimitChecker {
            /// <summary>
            /// Both limits start at 0 until assigned, and with those values any non-zero value is
            /// out of limits.
            /// </summary>
            public float lowLimit;
            public float highLimit;

            public bool IsOutOfLimits(TimestampValuePair pair) {
                try {
                    return pair.Value < lowLimit || pair.Value > highLimit;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, pair);
                    throw;
                }
            }
        }

        /// <summary>
        /// Matches keys whose absolute difference from record.Key is below 0.01. For record key
        /// 50.0, a key of 50.005 matches and 50.02 does not. The record field must be set before
        /// the first call.
        /// </summary>
        internal sealed class RecordMatcher {
            public KeyWithThreeValues record;

            public bool IsNearRecordKey(KeyWithThreeValues values) {
                try {
                    return Math.Abs(values.Key - record.Key) < 0.01;
                } catch (Exception ex) {
                    ExceptionLogger.Error(ex, this, values);
                    throw;
                }
            }
        }

        internal sealed partial class ClassShareCalculator {
            /// <summary>
            /// A public field with no initializer, so it reads 0 until something assigns it.
            /// </summary>
            public double factor;
        }
    }
}
