/*
 * Fills the builder's shared DataTables with an observation table, an event point table and a
 * voltage trend table. The trend rows come from RMS voltage logs that are read per observation
 * through raw SQL on a DraraLixDbContext. Harmonic and interharmonic voltage logs for one channel
 * group are reduced to mean, min and max and compared with a limit. The result is returned, and is
 * also stored in the builder's shared lists and summary flag. Three helpers average
 * timestamp/value pairs into time buckets: the hour variant computes its buckets inline, and the
 * other two hand keys and averaging to indexer objects and builder methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Globalization;
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Returns true when the tables were added and false when any step threw. The error goes to
        /// eventAggregator when one is set, otherwise into _errorBuilder. Progress is reported at
        /// 0, 40, 70 and 100.
        /// </summary>
        private bool BuildEventSummary()
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                using (var db = new DraraLixDbContext())
                {
                    // The index i used below as the trend counter is a position in this filtered
                    // list, not in _observations.
                    var observations = _observations.Where(HasPositiveCount).ToList();
                    // When the summary is off or no observation passes the filter, empty
                    // observation, point and trend tables are still added, so all three table
                    // names exist. That path returns true before any trend rows are read and
                    // before progress 100 is reported.
                    if (Model.UserSelection.EventsSummary && observations.Count() > 0)
                    {
                        var context = new FactorContext();
                        var mrsTable = CreateDataTableObservations(DtoClasses.MrsTableName, observations);
                        DataTables.Tables.Add(mrsTable);
                        // The List constructor below runs the query immediately, so MapObservation
                        // is only called after this assignment. A nominal voltage of 230 gives a
                        // factor of about 0.4348.
                        context.factor = 100.0 / _nominalVoltage;
                        // Only fluctuations, short-duration swells and sags, and the three
                        // transient kinds become points. Other observations still appear in the
                        // observation table.
                        var list = new List<KeyWithThreeValues>(
                            from o in observations
                            where o.DisturbanceCategory == DisturbanceCategory.VoltageFluctuation ||
                                  o.DisturbanceCategory == DisturbanceCategory.ShortDurationTemporarySwell ||
                                  o.DisturbanceCategory == DisturbanceCategory.ShortDurationTemporarySag ||
                                  o.DisturbanceCategory == DisturbanceCategory.Transient ||
                                  o.DisturbanceCategory == DisturbanceCategory.TransientImpulsive ||
                                  o.DisturbanceCategory == DisturbanceCategory.TransientOscillatory
                            select context.MapObservation(o));
                        DataTables.Tables.Add(CreateDataTableItic(DtoClasses.MedianTableName, list, 0d, 1000d));
                    }
                    else
                    {
                        var mrs = CreateDataTableObservations(DtoClasses.MrsTableName, new List<Observation>());
                        DataTables.Tables.Add(mrs);
                        DataTables.Tables.Add(CreateDataTableItic(DtoClasses.MedianTableName,
                            new List<KeyWithThreeValues>(), 0d, 1000d));
                        var emptyTrendTable = ConstructTrendTable(DtoClasses.TrendTableName);
                        DataTables.Tables.Add(emptyTrendTable);
                        return true;
                    }

                    // The trend table is added to the set before it is filled, so rows appended
                    // later land in the same instance that DataTables already holds.
                    var trendTable = ConstructTrendTable(DtoClasses.TrendTableName);
                    DataTables.Tables.Add(trendTable);

                    OnTaskProgressChanged(new ProgressChangedEventArgs(40, null));

                    // Without details selected the trend table stays empty, apart from its
                    // columns.
                    if (Model.UserSelection.EventsDetails)
                    {
                        for (var i = 0; i < observations.Count(); i++)
                        {
                            // Channels are selected by observation id, voltage, RMS and value log,
                            // passed as parameters to GetDataInfosSqlStatement.
                            var infos = db.Database.SqlQuery<DataInfo>(GetDataInfosSqlStatement,
                                observations[i].Id, (int)QuantityMeasured.Voltage,
                                (int)QuantityCharacteristic.RMS, (int)QuantityType.ValueLog).ToList();
                            // Channels are handled in phase order, so within one observation the
                            // rows of each phase follow each other.
                            foreach (var channel in infos.Where(IsMeasuredPhaseQuantity).OrderBy(s => s.Phase))
                            {
                                var serieses =
                                    db.Database.SqlQuery<SeriesInstance>(GetDataInfoSeriesSqlStatement, channel.QuantityType,
                                        channel.ObservationId, channel.QuantityCharacteristic, (int)channel.ValueType,
                                        (int) channel.Phase, (int) channel.QuantityUnit, (int) channel.QuantityMeasured,
                                        channel.DataSourceId, channel.ContainerId).ToList();
                                // Values arrive as strings. _convSep1 is replaced by _convSep2
                                // before parsing with the invariant culture, so the result does
                                // not depend on the machine's locale. A string that still fails to
                                // parse throws FormatException, which the catch below turns into a
                                // false result.
                                var marValues = serieses.SelectMany(s => s.SeriesValues).Select(p =>
                                {
                                    var r = new GraphValue();
                                    r.Timestamp = p.Timestamp;
                                    r.Value = double.Parse(p.Value.Replace(_convSep1, _convSep2), CultureInfo.InvariantCulture);
                                    return r;
                                }).ToList();
                                if (marValues.Count() > 0)
                                {
                                    // Moved on with every sample, so each row holds seconds since
                                    // the sample before it. For samples at 0, 10 and 25 s this
                                    // gives 0, 10 and 15.
                                    DateTime? lastTimestamp = null;
                                    // lastTimestamp is declared inside each channel's block, so
                                    // every channel's first row has duration 0 rather than a gap
                                    // to the previous channel's last sample.
                                    foreach (var val in marValues.OrderBy(v => v.Timestamp))
                                    {
                                        var rowVoltageTrend = trendTable.NewRow();
                                        // The counter ties the row to its observation. The
                                        // category holds the phase as its integer value.
                                        rowVoltageTrend[DtoClasses.TrendCounterFieldName] = i;
                                        rowVoltageTrend[DtoClasses.TrendTimeBaseFieldName] = "s";
                                        rowVoltageTrend[DtoClasses.TrendCategoryFieldName] = (int) channel.Phase;
                                        if (!lastTimestamp.HasValue)
                                        {
                                            rowVoltageTrend[DtoClasses.TrendDurationFromPreviousFieldName] = 0.0;
                                            lastTimestamp = val.Timestamp;
                                        }
                                        else
                                        {
                                            rowVoltageTrend[DtoClasses.TrendDurationFromPreviousFieldName] =
                                                (val.Timestamp - lastTimestamp.Value).TotalSeconds;
                                            lastTimestamp = val.Timestamp;
                                        }
                                        rowVoltageTrend[DtoClasses.TrendValueFieldName] = val.Value;
                                        trendTable.Rows.Add(rowVoltageTrend);
                                    }
                                }
                            }

                            // This is reported once per observation inside the loop, so with
                            // several observations progress repeatedly reports 70.
                            OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));

                            // This query uses the same parameters as the first pass. It keeps only
                            // voltage channels on phases AN, BN and CN, and appends their rows
                            // after the first pass's rows, with the same counter.
                            var infoss =
                                db.Database.SqlQuery<DataInfo>(GetDataInfosSqlStatement, observations[i].Id,
                                    (int)QuantityMeasured.Voltage, (int)QuantityCharacteristic.RMS,
                                    (int)QuantityType.ValueLog).ToList();
                            // With bool operands, the single | operators evaluate all three
                            // comparisons and give the same result as ||.
                            var dinfos =
                                infoss.Where(
                                    s =>
                                        s.QuantityMeasured == QuantityMeasured.Voltage &&
                                        (s.Phase == Phase.AN | s.Phase == Phase.BN | s.Phase == Phase.CN))
                                    .OrderBy(s => s.Phase);

                            foreach (var voltage in dinfos)
                            {
                                var serieses =
                                    db.Database.SqlQuery<SeriesInstance>(GetDataInfoSeriesSqlStatement, voltage.QuantityType,
                                        voltage.ObservationId, voltage.QuantityCharacteristic, (int)voltage.ValueType,
                                        (int) voltage.Phase, (int) voltage.QuantityUnit, (int) voltage.QuantityMeasured,
                                        voltage.DataSourceId, voltage.ContainerId).ToList();
                                var allValues = serieses.SelectMany(s => s.SeriesValues).Select(p =>
                                {
                                    var r = new GraphValue();
                                    r.Timestamp = p.Timestamp;
                                    r.Value = double.Parse(p.Value.Replace(_convSep1, _convSep2), CultureInfo.InvariantCulture);
                                    return r;
                                }).ToList();
                                if (allValues.Count() > 0)
                                {
                                    // This is reset per channel here as well, so each phase's run
                                    // of rows starts at duration 0.
                                    DateTime? lastTimestamp = null;
                                    foreach (var val in allValues.OrderBy(v => v.Timestamp))
                                    {
                                        var rowViVLTrend = trendTable.NewRow();
                                        rowViVLTrend[DtoClasses.TrendCounterFieldName] = i;
                                        rowViVLTrend[DtoClasses.TrendTimeBaseFieldName] = "s";
                                        rowViVLTrend[DtoClasses.TrendCategoryFieldName] = (int) voltage.Phase;
                                        if (!lastTimestamp.HasValue)
                                        {
                                            rowViVLTrend[DtoClasses.TrendDurationFromPreviousFieldName] = 0.0;
                                            lastTimestamp = val.Timestamp;
                                        }
                                        else
                                        {
                                            rowViVLTrend[DtoClasses.TrendDurationFromPreviousFieldName] =
                                                (val.Timestamp - lastTimestamp.Value).TotalSeconds;
                                            lastTimestamp = val.Timestamp;
                                        }
                                        rowViVLTrend[DtoClasses.TrendValueFieldName] = val.Value;
                                        trendTable.Rows.Add(rowViVLTrend);
                                    }
                                }
                            }
                        }
                    }
                    OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                }
                return true;
            }
            catch (Exception ex)
            {
                // Without an aggregator, the message is formatted with ErrorGroups.Pdf and the
                // exception, and is collected in _errorBuilder instead of being published.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(Texts.BuildEventSummaryTablesFailed, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(string.Format(Texts.BuildEventSummaryTablesFailed, ErrorGroups.Pdf,
                        ex));
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentException unless type is HRMS or InterharmonicRMS. Reads one averaged
        /// series, scales its mean, min and max down by 100, and compares the max plus missing with
        /// limit/100. As side effects it appends one entry to either the harmonic or the
        /// interharmonic lists.
        /// </summary>
        private Harmonic GetHarmonicData(DraraLixDbContext db, int channelGroupId, QuantityCharacteristic type,
            Phase phase, double limit, double missing)
        {
            Harmonic returnValue;
            if (type != QuantityCharacteristic.HRMS && type != QuantityCharacteristic.InterharmonicRMS)
            {
                throw new ArgumentException(Texts.HarmonicOrInterharmonics);
            }

            returnValue = new Harmonic();

            // The series is identified by source, channel group and phase, and is fixed to the
            // average values of a voltage log in volts with the requested characteristic.
            var allHarmonicsInfo = new MeasurementInfo();
            allHarmonicsInfo.SourceId = _source.Id;
            allHarmonicsInfo.ChannelGroupId = channelGroupId;
            allHarmonicsInfo.Phase = phase;
            allHarmonicsInfo.QuantityType = QuantityType.ValueLog;
            allHarmonicsInfo.QuantityMeasured = QuantityMeasured.Voltage;
            allHarmonicsInfo.QuantityUnit = QuantityUnit.Volts;
            allHarmonicsInfo.QuantityCharacteristic = type;
            allHarmonicsInfo.ValueType = SeriesValueType.Average;
            var allHarmonicsSeriesInfo = allHarmonicsInfo;

            var allValues = GetMeasurementData(db, allHarmonicsSeriesInfo);

            // With no values, Mean, Min and Max keep whatever a new Harmonic holds, and the
            // verdict below is computed from that Max.
            if (allValues.Count() > 0)
            {
                returnValue.Mean = allValues.Average(d => d.Value)/100;
            }
            if (allValues.Count() > 0)
            {
                returnValue.Min = allValues.Min(d => d.Value)/100;
            }
            if (allValues.Count() > 0)
            {
                returnValue.Max = allValues.Max(d => d.Value)/100;
            }
            // Example: with limit 5, missing 0.01 and Max 0.045, the sum 0.055 exceeds 0.05, so
            // the result is NotSatisfied.
            returnValue.Result = ((returnValue.Max + missing > limit/100) ? Verdict.NotSatisfied : Verdict.Satisfied).ToString();

            if (Model.UserSelection.EventsSummary)
            {
                // Each call with the summary selected overwrites this flag, so after several calls
                // it reflects the last one.
                _marSummaryVerdict = returnValue.Max + missing < limit/100;
            }

            // limit is a double, so a limit of 0 gives an infinite factor rather than an
            // exception.
            var factor = 100/limit;

            if (type == QuantityCharacteristic.HRMS)
            {
                // Example: limit 5 gives a factor of 20. Mean 0.02 and Max 0.03 give entries 40
                // and 20, and their sum, 60, is Max on the same scale. The key is channelGroupId
                // widened to double.
                _harmonicsMeanList.Add(new KeyValuePair<double, double>(channelGroupId, returnValue.Mean*100*factor));
                _harmonicsMaxList.Add(new KeyValuePair<double, double>(channelGroupId, (returnValue.Max - returnValue.Mean)*100*factor));
            }
            else
            {
                _interharmonicsMeanList.Add(new KeyValuePair<double, double>(channelGroupId, returnValue.Mean*100*factor));
                _interharmonicsMaxList.Add(new KeyValuePair<double, double>(channelGroupId, (returnValue.Max - returnValue.Mean)*100*factor));
            }

            return returnValue;
        }

        private List<TimestampValuePair> CompressListHours(List<TimestampValuePair> list, int interval)
        {
            // Buckets are interval*10 minutes wide. TotalMinutes is truncated to int before the
            // integer division. With interval 6 the width is 60, so a sample at 135 minutes gets
            // key 2 and the timestamp _startDate plus 120 minutes. Truncation goes toward zero, so
            // samples less than one width before _startDate also get key 0. An interval of 0
            // throws DivideByZeroException. Groups come out in the order in which their keys first
            // appear.
            return
                list.GroupBy(trp => (int) (trp.Timestamp - _startDate).TotalMinutes/(interval*10))
                    .Select(
                        cl => new TimestampValuePair
                        {
                            Timestamp = _startDate.AddMinutes(cl.Key*interval*10),
                            Value = cl.Average(c => c.Value)
                        }).ToList();
        }

        private List<TimestampValuePair> CompressListMinutes(List<TimestampValuePair> list, int interval)
        {
            // The indexer carries the interval and a reference back to this builder. Keys come
            // from IndexTimestampB, and each group is reduced by BuildAveragedPair. ToList runs
            // the grouping before the method returns.
            var indexer = new IntervalIndexerB();
            indexer.interval = interval;
            indexer.Builder = this;
            return
                list.GroupBy(indexer.IndexTimestampB)
                    .Select(BuildAveragedPair).ToList();
        }

        private List<TimestampValuePair> CompressListSeconds(List<TimestampValuePair> list, int interval)
        {
            // This works like the minutes variant, but keys come from IndexTimestampC and each
            // group is reduced by BuildOffsetAveragedPair.
            var indexer = new IntervalIndexerC();
            indexer.interval = interval;
            indexer.Builder = this;
            return
                list.GroupBy(indexer.IndexTimestampC)
                    .Select(BuildOffsetAveragedPair).ToList();
        }
    }
}
