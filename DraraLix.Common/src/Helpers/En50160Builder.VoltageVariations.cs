/*
 * Computes voltage-variation statistics and pass/fail verdicts for three line-to-line channels,
 * writes them into Model.VoltageVariations and adds report tables to DataTables. When
 * selection.VoltageVariations is set, it reads per-phase maximum and minimum RMS series from the
 * database. It also builds a time table and a whole-volt distribution table and records
 * min/mean/max values. The violation shares, data-quality shares and two verdicts per phase are
 * computed whether or not that flag is set. They come from the _voltageVariationsU1..U3 sample
 * lists and _expectedNumberOfRecordsPer10Minutes, which this method reads but never fills. Any
 * exception is reported through eventAggregator or _errorBuilder and yields false.
 */
using App.Markers;
using Microsoft.VisualBasic;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.EfClasses;
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Пересчет показателя U1.
        /// </summary>
        private bool BuildVoltageVariations(UserSelection selection)
        {
            try
            {

                // Progress is raised at 0, 40, 70 and 100; the 20 step fires only inside the
                // selection block, and 100 is skipped when an exception occurs.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // The context lives only for this block; the using disposes it before the catch
                // handler runs when an exception leaves the block.
                using (var db = new DraraLixDbContext())
                {
                    //
                    // Применения VII
                    //
                    if (selection.VoltageVariations)
                    {
                        // A single MeasurementInfo is reused for all six queries, so each later
                        // query inherits every field set earlier and differs only in Phase and
                        // ValueType.
                        var mi = new MeasurementInfo();
                        mi.SourceId                     = _source.Id;
                        mi.ChannelId                    = 0;
                        mi.Phase                        = DataLayer.Helpers.Phase.AB;
                        mi.QuantityType                 = DataLayer.Helpers.QuantityType.ValueLog;
                        mi.QuantityMeasured             = DataLayer.Helpers.QuantityMeasured.Voltage;
                        mi.QuantityUnit                 = DataLayer.Helpers.QuantityUnit.Volts;
                        mi.QuantityCharacteristic       = DataLayer.Helpers.QuantityCharacteristic.RMS;
                        mi.ValueType                    = DataLayer.Helpers.SeriesValueType.Maximum;

                        var U1U2U3Max = GetMeasurementData(db, mi);

                        mi.Phase = DataLayer.Helpers.Phase.BC;
                        var U2U3Max = GetMeasurementData(db, mi);

                        mi.Phase = DataLayer.Helpers.Phase.CA;
                        var U3U1Max = GetMeasurementData(db, mi);


                        // From here on every query uses the Minimum series; the three Phase
                        // changes that follow keep this setting.
                        mi.ValueType = DataLayer.Helpers.SeriesValueType.Minimum;


                        mi.Phase = DataLayer.Helpers.Phase.AB;
                        var U1U2U3Min = GetMeasurementData(db, mi);

                        mi.Phase = DataLayer.Helpers.Phase.BC;
                        var U2U3Min = GetMeasurementData(db, mi);

                        mi.Phase = DataLayer.Helpers.Phase.CA;
                        var U3U1Min = GetMeasurementData(db, mi);
                        
                        // This overload also takes a step of 10 minutes, unlike the three-argument
                        // CombineLists call used later for the distribution.
                        var monitoredChannels = CombineLists(this._voltageVariationsU1, this._voltageVariationsU2, this._voltageVariationsU3, 10, DateInterval.Minute);


                        // The four limits are passed in the order very high, high, low, very low;
                        // CreateDataTableDistribution below receives them in the same order.
                        DataTables.Tables.Add(
                                CreateDataTableOverTime(
                                "Application VII",
                                monitoredChannels,
                                Model.LimitValues.VoltageVeryHigh,
                                Model.LimitValues.VoltageHigh,
                                Model.LimitValues.VoltageLow,
                                Model.LimitValues.VoltageVeryLow
                                ));

                        


                        // Up to this point only queries and the time table have run; the
                        // statistics below come from the series fetched above.
                        OnTaskProgressChanged(new ProgressChangedEventArgs(20, null));



                        // Each statistic falls back to 0 when its sequence is empty, because Min,
                        // Max and Average on an empty non-nullable sequence throw instead of
                        // returning a value.
                        Model.VoltageVariations.U1MeasuredMin1 =
                            U1U2U3Max.Count() > 0 ? U1U2U3Max.Min(v => v.Value) : 0;

                        // Mean values come from the in-memory sample lists, not from the database
                        // series fetched above.
                        Model.VoltageVariations.U1MeasuredMean1 =
                            _voltageVariationsU1.Count > 0 ? _voltageVariationsU1.Average(v => v.Value) : 0;

                        Model.VoltageVariations.U1MeasuredMax1 =
                            U1U2U3Min.Count() > 0 ? U1U2U3Min.Max(v => v.Value) : 0;

                        Model.VoltageVariations.U2MeasuredMin1 =
                            U2U3Max.Count() > 0 ? U2U3Max.Min(v => v.Value) : 0;

                        Model.VoltageVariations.U2MeasuredMean1 =
                            _voltageVariationsU2.Count > 0 ? _voltageVariationsU2.Average(v => v.Value) : 0;

                        Model.VoltageVariations.U2MeasuredMax1 =
                            U2U3Min.Count() > 0 ? U2U3Min.Max(v => v.Value) : 0;

                        Model.VoltageVariations.U3MeasuredMin1 =
                            U3U1Max.Count() > 0 ? U3U1Max.Min(v => v.Value) : 0;

                        Model.VoltageVariations.U3MeasuredMean1 =
                            _voltageVariationsU3.Count > 0 ? _voltageVariationsU3.Average(v => v.Value) : 0;

                        Model.VoltageVariations.U3MeasuredMax1 =
                            U3U1Min.Count() > 0 ? U3U1Min.Max(v => v.Value) : 0;
                    }



                    // The limits are strict, so a sample exactly 23.0 from nominal is not counted.
                    // With a nominal of 230, only values below 207 or above 253 count.
                    var U1Under = 
                        _voltageVariationsU1.Count(v=> v.Value < _nominalVoltage - 23.0);
                    var U1Over = 
                        _voltageVariationsU1.Count(v => v.Value > _nominalVoltage + 23.0);
                    // count / (expected / 100.0) / 100.0 equals count / expected as a fraction,
                    // not a percentage. For example, 6 low samples against 1008 expected gives
                    // about 0.00595.
                    Model.VoltageVariations.U1ViolationsLow1 = U1Under / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U1ViolationsHigh1 = U1Over / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var U2Under =
                        _voltageVariationsU2.Count(v => v.Value < _nominalVoltage - 23.0);
                    var U2Over =
                        _voltageVariationsU2.Count(v => v.Value > _nominalVoltage + 23.0);

                    
                    Model.VoltageVariations.U2ViolationsLow1 = U2Under / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U2ViolationsHigh1 = U2Over / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var U3Under =
                        _voltageVariationsU3.Count(v => v.Value < _nominalVoltage - 23.0);
                    var U3Over =
                        _voltageVariationsU3.Count(v => v.Value > _nominalVoltage + 23.0);
                    Model.VoltageVariations.U3ViolationsLow1 = U3Under / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U3ViolationsHigh1 = U3Over / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    
                    // Quality is capped at 1.0 when more records arrive than expected; otherwise
                    // it is the received share. For example, 1000 of 1008 gives about 0.992, so
                    // 0.008 counts as missing.
                    Model.VoltageVariations.U1DataQuality1 = _voltageVariationsU1.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU1.Count / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U2DataQuality1 = _voltageVariationsU2.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU2.Count / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U3DataQuality1 = _voltageVariationsU3.Count > _expectedNumberOfRecordsPer10Minutes ? 1.0 : _voltageVariationsU3.Count / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    // U1
                    if (Model.VoltageVariations.U1ViolationsLow1 + (1.0 - Model.VoltageVariations.U1DataQuality1) > 0.05 || Model.VoltageVariations.U1ViolationsHigh1 + (1.0 - Model.VoltageVariations.U1DataQuality1) > 0.05)
                    {
                        // Taken when the low or high share plus the missing share exceeds 0.05.
                        // For example, 0.04 low with quality 0.98 gives 0.06 and fails, while 0.04
                        // with full quality gives 0.04 and passes.
                        Model.VoltageVariations.U1Result1 = Verdict.NotSatisfied.ToString();
                        // Passed is only ever cleared in this method, never set back to true, so a
                        // single failing check among all six verdicts fails the whole model.
                        this.Model.Passed = false;
                    }
                    else
                    {
                        // The low and high shares are tested separately, so 0.03 low plus 0.03
                        // high with full data still passes.
                        Model.VoltageVariations.U1Result1 = Verdict.Satisfied.ToString();
                    }


                    // U2
                    if (Model.VoltageVariations.U2ViolationsLow1 + (1.0 - Model.VoltageVariations.U2DataQuality1) > 0.05 || Model.VoltageVariations.U2ViolationsHigh1 + (1.0 - Model.VoltageVariations.U2DataQuality1) > 0.05)
                    {
                        Model.VoltageVariations.U2Result1 = Verdict.NotSatisfied.ToString();
                        this.Model.Passed = false;
                    }
                    else
                    {
                        Model.VoltageVariations.U2Result1 = Verdict.Satisfied.ToString();
                    }

                    // U3
                    if (Model.VoltageVariations.U3ViolationsLow1 + (1.0 - Model.VoltageVariations.U3DataQuality1) > 0.05 || Model.VoltageVariations.U3ViolationsHigh1 + (1.0 - Model.VoltageVariations.U3DataQuality1) > 0.05)
                    {
                        Model.VoltageVariations.U3Result1 = Verdict.NotSatisfied.ToString();
                        this.Model.Passed = false;
                    }
                    else
                    {
                        Model.VoltageVariations.U3Result1 = Verdict.Satisfied.ToString();
                    }





                    // The second criterion set follows. It reuses the statistics and quality of
                    // the first set but applies its own limits and threshold.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(40, null));

                    // When selection.VoltageVariations is false, the *1 values were not written in
                    // this call, so whatever they already held is copied.
                    Model.VoltageVariations.U1MeasuredMin2 = Model.VoltageVariations.U1MeasuredMin1;
                    Model.VoltageVariations.U1MeasuredMean2 = Model.VoltageVariations.U1MeasuredMean1;
                    Model.VoltageVariations.U1MeasuredMax2 = Model.VoltageVariations.U1MeasuredMax1;
                    Model.VoltageVariations.U2MeasuredMin2 = Model.VoltageVariations.U2MeasuredMin1;
                    Model.VoltageVariations.U2MeasuredMean2 = Model.VoltageVariations.U2MeasuredMean1;
                    Model.VoltageVariations.U2MeasuredMax2 = Model.VoltageVariations.U2MeasuredMax1;
                    Model.VoltageVariations.U3MeasuredMin2 = Model.VoltageVariations.U3MeasuredMin1;
                    Model.VoltageVariations.U3MeasuredMean2 = Model.VoltageVariations.U3MeasuredMean1;
                    Model.VoltageVariations.U3MeasuredMax2 = Model.VoltageVariations.U3MeasuredMax1;

                    // Only the low limit widens to 34.5 below nominal, while the high limit stays
                    // at 23.0 above. With a nominal of 230, this counts values below 195.5 or
                    // above 253.
                    var U1Under15 =
                        _voltageVariationsU1.Count(v => v.Value < _nominalVoltage - 34.5);
                    var U1Over10 =
                        _voltageVariationsU1.Count(v => v.Value > _nominalVoltage + 23.0);
                    Model.VoltageVariations.U1ViolationsLow2 = U1Under15 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U1ViolationsHigh2 = U1Over10 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var U2Under15 =
                        _voltageVariationsU2.Count(v => v.Value < _nominalVoltage - 34.5);
                    var U2Over10 =
                        _voltageVariationsU2.Count(v => v.Value > _nominalVoltage + 23.0);
                    Model.VoltageVariations.U2ViolationsLow2 = U2Under15 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U2ViolationsHigh2 = U2Over10 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var U3Under15 =
                        _voltageVariationsU3.Count(v => v.Value < _nominalVoltage - 34.5);
                    var U3Over10 =
                        _voltageVariationsU3.Count(v => v.Value > _nominalVoltage + 23.0);
                    Model.VoltageVariations.U3ViolationsLow2 = U3Under15 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.VoltageVariations.U3ViolationsHigh2 = U3Over10 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    // The missing-data share is the same as in the first criterion set, because
                    // quality depends only on sample counts.
                    Model.VoltageVariations.U1DataQuality2 = Model.VoltageVariations.U1DataQuality1;
                    Model.VoltageVariations.U2DataQuality2 = Model.VoltageVariations.U2DataQuality1;
                    Model.VoltageVariations.U3DataQuality2 = Model.VoltageVariations.U3DataQuality1;

                    // U1
                    if (Model.VoltageVariations.U1ViolationsLow2 + (1.0 - Model.VoltageVariations.U1DataQuality2) > 0 || Model.VoltageVariations.U1ViolationsHigh2 + (1.0 - Model.VoltageVariations.U1DataQuality2) > 0)
                    {
                        // The threshold here is zero, so a single violation or any missing record
                        // fails. For example, quality 0.999 with no violations still gives 0.001 >
                        // 0.
                        Model.VoltageVariations.U1Result2 = Verdict.NotSatisfied.ToString();
                        this.Model.Passed = false;
                    }
                    else
                    {
                        // Reached only when both violation shares are 0 and quality is exactly
                        // 1.0.
                        Model.VoltageVariations.U1Result2 = Verdict.Satisfied.ToString();
                    }

                    // U2
                    if (Model.VoltageVariations.U2ViolationsLow2 + (1.0 - Model.VoltageVariations.U2DataQuality2) > 0 || Model.VoltageVariations.U2ViolationsHigh2 + (1.0 - Model.VoltageVariations.U2DataQuality2) > 0)
                    {
                        Model.VoltageVariations.U2Result2 = Verdict.NotSatisfied.ToString();
                        this.Model.Passed = false;
                    }
                    else
                    {
                        Model.VoltageVariations.U2Result2 = Verdict.Satisfied.ToString();
                    }

                    // U3
                    if (Model.VoltageVariations.U3ViolationsLow2 + (1.0 - Model.VoltageVariations.U3DataQuality2) > 0 || Model.VoltageVariations.U3ViolationsHigh2 + (1.0 - Model.VoltageVariations.U3DataQuality2) > 0)
                    {
                        Model.VoltageVariations.U3Result2 = Verdict.NotSatisfied.ToString();
                        this.Model.Passed = false;
                    }
                    else
                    {
                        Model.VoltageVariations.U3Result2 = Verdict.Satisfied.ToString();
                    }

                    // The distribution table below is built only when the selection flag is set;
                    // the verdicts above are already final at this point.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));


                    // Применения VII
                    if (selection.VoltageVariations)
                    {
                        // The per-sample percentage is taken from the U1 count and is also used
                        // for the U2 and U3 groupings, so those shares are relative to the U1
                        // sample count.
                        var pairFactory = new ClassShareCalculator();
                        pairFactory.factor = 100.0 / _voltageVariationsU1.Count;

                        // Math.Round with no mode uses round-half-to-even, so 229.5 becomes 230
                        // and 230.5 also becomes 230. Each distinct whole-volt value becomes one
                        // group.
                        var roundedU1 = _voltageVariationsU1.Select(v => Math.Round(v.Value, 0));
                        // The query runs lazily and is materialized here by ToList. Each
                        // whole-volt group is handed to the phase-specific projection:
                        // ProjectGroupCount for U1, and the B and C variants for U2 and U3.
                        var distributionU1 = roundedU1.GroupBy(d => d).Select(pairFactory.ProjectGroupCount).ToList();

                        var roundedU2 = _voltageVariationsU2.Select(v => Math.Round(v.Value, 0));
                        var distributionU2 = roundedU2.GroupBy(d => d).Select(pairFactory.ProjectGroupCountB).ToList();

                        var roundedU3 = _voltageVariationsU3.Select(v => Math.Round(v.Value, 0));
                        var distributionU3 = roundedU3.GroupBy(d => d).Select(pairFactory.ProjectGroupCountC).ToList();

                        // Merges the three per-phase distributions into the single structure that
                        // the table builder takes.
                        var distribution = CombineLists(distributionU1, distributionU2, distributionU3);

                        // The title comes from the message catalog, unlike the literal title of
                        // the time table added earlier.
                        DataTables.Tables.Add(
                                CreateDataTableDistribution(
                                MessageCatalog.GetMessage(1416),
                                distribution,
                                Model.LimitValues.VoltageVeryHigh,
                                Model.LimitValues.VoltageHigh,
                                Model.LimitValues.VoltageLow,
                                Model.LimitValues.VoltageVeryLow
                                ));
                    }
                }

                // Reached only when every step succeeded.
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));

                return true;
            }
            catch (Exception exc)
            {
                // Any exception from the queries, the calculations or the table building ends up
                // here. Model fields written before the failure keep their new values.
                if (eventAggregator != null)
                {
                    // When an aggregator is present, the error is published there, and
                    // _errorBuilder receives nothing.
                    eventAggregator.PublicError(Resources.CalcDataForEn50160FailedMessage, exc);
                }
                else
                {
                    // Without an aggregator, the failure is appended as one formatted line to
                    // _errorBuilder, carrying the exception message.
                    this._errorBuilder.AppendLine(string.Format(Resources.CalcDataForEn50160FailedMessage, MessageCatalog.GetMessage(2065), exc.Message));
                }
            }

            // Only the catch path reaches this return, because the try block returns true itself.
            return false;
        }
    }
}
