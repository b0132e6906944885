using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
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
        /// Fills ReportDataSet with the median-related, MRS and trend tables. Returns false only
        /// when an exception is caught, after reporting it.
        /// </summary>
        private bool BuildEventSummary()
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                using (var db = new DraraLixDbContext())
                {
                    var observations = _observations.Where(HasPositiveCount).ToList();
                    // Both branches add the MRS, median and trend tables, so later steps can
                    // expect all three even with no observations. The else branch returns early
                    // and skips progress reports 40 to 100.
                    if (Settings.Instance.UseBestPhaseForSummaryTables && observations.Count() > 0)
                    {
                        var context = new FactorContext();
                        var mrsTable = ConstructMrsTable(DtoClasses.MrsTableName, observations);
                        ReportDataSet.Tables.Add(mrsTable);
                        // Scales values to percent of nominal voltage; with a nominal of 230 the
                        // factor is about 0.4348, so 230 maps to 100.
                        context.factor = 100.0 / _nominalVoltage;
                        var list = new List<KeyWithThreeValues>(
                            from o in observations
                            where o.DisturbanceType == DisturbanceCategory.RapidVoltageChange ||
                                  o.DisturbanceType == DisturbanceCategory.VoltageSwell ||
                                  o.DisturbanceType == DisturbanceCategory.VoltageDip ||
                                  o.DisturbanceType == DisturbanceCategory.TransientSwell ||
                                  o.DisturbanceType == DisturbanceCategory.TransientImpulse ||
                                  o.DisturbanceType == DisturbanceCategory.TransientOscillatory
                            select context.MapObservation(o));
                        ReportDataSet.Tables.Add(GetMedianAndMili(DtoClasses.MedianTableName, list, 0d, 1000d));
                    }
                    else
                    {
                        // Empty MRS, median and trend tables keep the schema in place when the
                        // best-phase option is off or nothing has a positive count.
                        var mrs = ConstructMrsTable(DtoClasses.MrsTableName, new List<Observation>());
                        ReportDataSet.Tables.Add(mrs);
                        ReportDataSet.Tables.Add(GetMedianAndMili(DtoClasses.MedianTableName,
                            new List<KeyWithThreeValues>(), 0d, 1000d, 0d, 0d));
                        var emptyTrendTable = ConstructTrendTable(DtoClasses.TrendTableName);
                        ReportDataSet.Tables.Add(emptyTrendTable);
                        return true;
                    }

                    var trendTable = ConstructTrendTable(DtoClasses.TrendTableName);
                    ReportDataSet.Tables.Add(trendTable);

                    OnTaskProgressChanged(new ProgressChangedEventArgs(40, null));

                    if (Settings.Instance.HarmonicsInterharmonicsShow)
                    {
                        for (var i = 0; i < observations.Count(); i++)
                        {
                            var infos = db.Database.SqlQuery<DataInfo>(GetDataInfosSqlStatement,
                                observations[i].ChannelGroupId, observations[i].QuantityMeasured,
                                observations[i].QuantityCharacteristic, observations[i].QuantityType).ToList();
                            foreach (var channel in infos.Where(IsMeasuredPhaseQuantity).OrderBy(s => s.Phase))
                            {
                                var serieses =
                                    db.Database.SqlQuery<SeriesInstance>(GetDataInfoSeriesSqlStatement, channel.QuantityType,
                                        channel.FilterVersion, channel.QuantityCharacteristic, channel.FilterType,
                                        (int) channel.Phase, (int) channel.Direction, (int) channel.QuantityMeasured,
                                        (int) channel.DataModel, (int) channel.Cluster).ToList();
                                var marValues = serieses.SelectMany(s => s.SeriesValues).Select(p =>
                                {
                                    var r = new GraphValue();
                                    r.SetNewXvalue(p.Timestamp);
                                    r.SetNewYvalue(p.Value.Split(_convSep1, _convSep2).ToDouble());
                                    return r;
                                }).ToList();
                                if (marValues.Count() > 0)
                                {
                                    // Set only on the first sample and never moved afterwards.
                                    // Every later row therefore holds seconds since this channel's
                                    // first sample, not since the one before. For samples at 0, 10
                                    // and 25 s this gives 0, 10 and 25.
                                    DateTime? lastTimestamp = null;
                                    // Sorting by time keeps durations non-negative, whatever order
                                    // the series come back in.
                                    foreach (var val in marValues.OrderBy(v => v.Time))
                                    {
                                        var rowVoltageTrend = trendTable.NewRow();
                                        // The counter is the observation's index, which ties trend
                                        // rows back to their entry in observations.
                                        rowVoltageTrend[DtoClasses.TrendCounterFieldName] = i;
                                        rowVoltageTrend[DtoClasses.TrendTimeBaseFieldName] = "s";
                                        rowVoltageTrend[DtoClasses.TrendCategoryFieldName] = (int) channel.Phase;
                                        if (!lastTimestamp.HasValue)
                                        {
                                            rowVoltageTrend[DtoClasses.TrendDurationFromPreviousFieldName] = 0.0;
                                            lastTimestamp = val.Time;
                                        }
                                        else
                                        {
                                            rowVoltageTrend[DtoClasses.TrendDurationFromPreviousFieldName] =
                                                (val.Time - lastTimestamp.Value).TotalSeconds;
                                        }
                                        rowVoltageTrend[DtoClasses.TrendValueFieldName] = val.Y;
                                        trendTable.Rows.Add(rowVoltageTrend);
                                    }
                                }
                            }

                            OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));

                            // Runs the same DataInfo query a second time for the voltage pass, so
                            // a change to the filter above does not affect this list.
                            var infoss =
                                db.Database.SqlQuery<DataInfo>(GetDataInfosSqlStatement, observations[i].ChannelGroupId,
                                    observations[i].QuantityMeasured, observations[i].QuantityCharacteristic,
                                    observations[i].QuantityType).ToList();
                            // The single | evaluates all three comparisons, with the same result
                            // as ||. Only the phase-to-earth voltage channels L1E, L2E and L3E are
                            // kept, ordered by phase.
                            var dinfos =
                                infoss.Where(
                                    s =>
                                        s.QuantityMeasured == QuantityMeasured.Voltage &&
                                        (s.Phase == Phase.L1E | s.Phase == Phase.L2E | s.Phase == Phase.L3E))
                                    .OrderBy(s => s.Phase);

                            foreach (var voltage in dinfos)
                            {
                                var serieses =
                                    db.Database.SqlQuery<SeriesInstance>(GetDataInfoSeriesSqlStatement, voltage.QuantityType,
                                        voltage.FilterVersion, voltage.QuantityCharacteristic, voltage.FilterType,
                                        (int) voltage.Phase, (int) voltage.Direction, (int) voltage.QuantityMeasured,
                                        (int) voltage.DataModel, (int) voltage.Cluster).ToList();
                                var allValues = serieses.SelectMany(s => s.SeriesValues).Select(p =>
                                {
                                    var r = new GraphValue();
                                    r.SetNewXvalue(p.Timestamp);
                                    r.SetNewYvalue(p.Value.Split(_convSep1, _convSep2).ToDouble());
                                    return r;
                                }).ToList();
                                if (allValues.Count() > 0)
                                {
                                    DateTime? lastTimestamp = null;
                                    foreach (var val in allValues.OrderBy(v => v.Time))
                                    {
                                        var rowViVLTrend = trendTable.NewRow();
                                        rowViVLTrend[DtoClasses.TrendCounterFieldName] = i;
                                        rowViVLTrend[DtoClasses.TrendTimeBaseFieldName] = "s";
                                        rowViVLTrend[DtoClasses.TrendCategoryFieldName] = (int) voltage.Phase;
                                        if (!lastTimestamp.HasValue)
                                        {
                                            rowViVLTrend[DtoClasses.TrendDurationFromPreviousFieldName] = 0.0;
                                            lastTimestamp = val.Time;
                                        }
                                        else
                                        {
                                            rowViVLTrend[DtoClasses.TrendDurationFromPreviousFieldName] =
                                                (val.Time - lastTimestamp.Value).TotalSeconds;
                                        }
                                        rowViVLTrend[DtoClasses.TrendValueFieldName] = val.Y;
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
                // When there is no aggregator, errors go to _errorBuilder, which collects them as
                // text under the Pdf error group.
                if (eventAggregator != null)
                {
                    eventAggregator.PublishError(Texts.BuildEventSummaryTablesFailed, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(string.Format(Texts.BuildEventSummaryTablesFailed, ErrorGroups.Pdf,
                        ex.ToInfoString()));
                }
            }
            return false;
        }

        private Harmonic GetHarmonicData(DraraLixDbContext db, int channelGroupId, QuantityCharacteristic type,
            Phase phase, double limit, double missing)
        {
            Harmonic returnValue;
            // Checked before any query, so an unsupported characteristic fails without touching
            // the database.
            if (type != QuantityCharacteristic.Harmonics && type != QuantityCharacteristic.Interharmonics)
            {
                throw new ArgumentException(Texts.HarmonicOrInterharmonics);
            }

            returnValue = new Harmonic();

            var allHarmonicsInfo = new MeasurementInfo();
            allHarmonicsInfo.SetNewSourceID(_source.SourceId);
            allHarmonicsInfo.SetNewChannelGroupID(channelGroupId);
            allHarmonicsInfo.SetNewPhase(phase);
            allHarmonicsInfo.SetNewQuantityType(QuantityType.PowerQuality);
            allHarmonicsInfo.SetNewQuantityMeasured(QuantityMeasured.Voltage);
            allHarmonicsInfo.SetNewUnit(QuantityUnit.Volt);
            allHarmonicsInfo.SetNewCharacteristic(type);
            allHarmonicsInfo.SetNewParameterAgregation(SeriesValueType.Average);
            var allHarmonicsSeriesInfo = allHarmonicsInfo;

            var allValues = GetTimestampValuePairs(db, allHarmonicsSeriesInfo);

            // With no values, mean, min and max keep whatever a new Harmonic starts with, and the
            // verdict below still runs on that Max.
            if (allValues.Count() > 0)
            {
                // Stored values are divided by 100, so a raw 4 is kept as 0.04. The limit is
                // scaled the same way in the comparisons below.
                returnValue.SetNewMeanWithin95(allValues.Average(d => d.Value)/100);
            }
            if (allValues.Count() > 0)
            {
                returnValue.SetNewMin(allValues.Min(d => d.Value)/100);
            }
            if (allValues.Count() > 0)
            {
                returnValue.SetNewMax(allValues.Max(d => d.Value)/100);
            }
            // Only a strictly greater sum fails. With limit 8 and missing 0, a Max of 0.08 is Ok
            // and 0.081 is NotOk.
            returnValue.SetNewVerdict((returnValue.Max + missing > limit/100) ? VerdictResult.NotOk : VerdictResult.Ok);

            if (Settings.IsSummaryTablesShow)
            {
                // The summary flag is true only when the sum is strictly below the limit, so a sum
                // exactly at the limit sets it to false.
                Settings.SetNewMarSummaryVerdict(returnValue.Max + missing < limit/100);
            }

            // Expresses the stored values as percent of the limit. With limit 8 the factor is
            // 12.5, so a mean of 0.04 becomes 0.04 × 100 × 12.5 = 50. A limit of 0 gives an
            // infinite factor under double arithmetic, not an exception.
            var factor = 100/limit;

            if (type == QuantityCharacteristic.Harmonics)
            {
                _harmonicsMeanList.Add(new KeyValuePair<double, double>(channelGroupId, returnValue.MeanWithin95*100*factor));
                // The max entry holds the spread above the mean, in percent of the limit, not the
                // absolute maximum.
                _harmonicsMaxList.Add(new KeyValuePair<double, double>(channelGroupId, (returnValue.Max - returnValue.MeanWithin95)*100*factor));
            }
            else
            {
                _interharmonicsMeanList.Add(new KeyValuePair<double, double>(channelGroupId, returnValue.MeanWithin95*100*factor));
                _interharmonicsMaxList.Add(new KeyValuePair<double, double>(channelGroupId, (returnValue.Max - returnValue.MeanWithin95)*100*factor));
            }

            return returnValue;
        }

        private List<TimestampValuePair> CompressListHours(List<TimestampValuePair> list, int interval)
        {
            return
                list.GroupBy(trp => (int) (trp.TimeStamp - _startDate).TotalMinutes/(interval*10))
                    .Select(
                        cl => new TimestampValuePair
                        {
                            TimeStamp = _startDate.AddMinutes(cl.Key*10),
                            Value = cl.Average(c => c.Value)
                        }).ToList();
        }

        private List<TimestampValuePair> CompressListMinutes(List<TimestampValuePair> list, int interval)
        {
            // The indexer needs this builder as well as the interval, so the bucket keys can
            // depend on the builder's own state.
            var indexer = new IntervalIndexerB();
            indexer.interval = interval;
            indexer.Builder = this;
            return
                list.GroupBy(indexer.IndexTimestampB)
                    .Select(BuildAveragedPair).ToList();
        }

        private List<TimestampValuePair> CompressListSeconds(List<TimestampValuePair> list, int interval)
        {
            // Same pattern as the minute version. Here each group is reduced by
            // BuildOffsetAveragedPair rather than BuildAveragedPair.
            var indexer = new IntervalIndexerC();
            indexer.interval = interval;
            indexer.Builder = this;
            return
                list.GroupBy(indexer.IndexTimestampC)
                    .Select(BuildOffsetAveragedPair).ToList();
        }
    }
}
