/*
 * Computes the total harmonic distortion section of an EN 50160 report for the current source.
 * When the selection asks for THD, it loads per-phase voltage THD series from the database, adds a
 * time-based data table and fills the per-phase minimum, average and maximum figures on Model.Thd.
 * On every call it then works out, per phase, the share of records above 8 and the share of
 * expected records present, turns them into a verdict, and may clear Model.Passed. With THD
 * selected it finally adds a distribution table of rounded values; any exception is reported and
 * the method returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using App.Markers;
using FastReport;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        #region Private methods

        /// <summary>
        /// Returns true when every step runs, and false after an exception has been published or
        /// appended to the error text.
        /// </summary>
        private bool BuildTotalHarmonicDistortion(UserSelection selection)
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // The context is disposed at the end of this block; the later counting steps use
                // the thdVoltagePhase lists rather than the context.
                using (var dbContext = new DraraLixDbContext()) 
                {
                    if (selection.Thd)
                    {
                        var info = new MeasurementInfo
                        {
                            SourceId = _source.Id,
                            ChannelId = 0,
                            Phase = Phase.AN,
                            QuantityType = QuantityType.ValueLog,
                            QuantityMeasured = QuantityMeasured.Voltage,
                            QuantityUnit = QuantityUnit.Percent,
                            QuantityCharacteristic = QuantityCharacteristic.TotalThd,
                            ValueType = SeriesValueType.Maximum
                        };

                        // One info object is reused and its phase and value type are changed
                        // between calls, so each query sees the values set just before it;
                        // reordering these lines changes which series each variable holds.
                        var thdU1 = GetMeasurementData(dbContext, info);

                        info.Phase = Phase.BN;
                        var thdU2 = GetMeasurementData(dbContext, info);

                        info.Phase = Phase.CN;
                        var thdU3 = GetMeasurementData(dbContext, info);

                        // Now get Pst values.

                        info.ValueType = SeriesValueType.P95;
                        info.Phase = Phase.AN;
                        // ValueType stays P95 for these three calls, so pstU1 to pstU3 hold P95
                        // series rather than maximum series.
                        var pstU1 = GetMeasurementData(dbContext, info);
                        info.Phase = Phase.BN;
                        var pstU2 = GetMeasurementData(dbContext, info);
                        info.Phase = Phase.CN;
                        var pstU3 = GetMeasurementData(dbContext, info);

                        // The three phase lists are merged on a 10 minute interval, and the limits
                        // are passed in the order very high, high, low, very low.
                        DataTables.Tables.Add(CreateDataTableOverTime(@"EN 50160 Information",
                            CombineLists(thdVoltagePhase1, thdVoltagePhase2, thdVoltagePhase3, 10, DateInterval.Minute),
                            Model.LimitValues.ThdVeryHigh, Model.LimitValues.ThdHigh,
                            Model.LimitValues.ThdLow, Model.LimitValues.ThdVeryLow));

                        OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                        // Empty lists give 0 because LINQ Min, Max and Average throw on an empty
                        // sequence. The minimum comes from the maximum series, the average from
                        // thdVoltagePhase1 and the maximum from the P95 series.
                        Model.Thd.ThdU1Min = (thdU1.Count > 0) ? thdU1.Min(v => v.Value) : 0;
                        Model.Thd.ThdU1Avg = (thdVoltagePhase1.Count > 0) ? thdVoltagePhase1.Average(v => v.Value) : 0;
                        Model.Thd.ThdU1Max = (pstU1.Count > 0) ? pstU1.Max(v => v.Value) : 0;

                        Model.Thd.ThdU2Min = (thdU2.Count > 0) ? thdU2.Min(v => v.Value) : 0;
                        Model.Thd.ThdU2Avg = (thdVoltagePhase2.Count > 0) ? thdVoltagePhase2.Average(v => v.Value) : 0;
                        Model.Thd.ThdU2Max = (pstU2.Count > 0) ? pstU2.Max(v => v.Value) : 0;

                        Model.Thd.ThdU3Min = (thdU3.Count > 0) ? thdU3.Min(v => v.Value) : 0;
                        Model.Thd.ThdU3Avg = (thdVoltagePhase3.Count > 0) ? thdVoltagePhase3.Average(v => v.Value) : 0;
                        Model.Thd.ThdU3Max = (pstU3.Count > 0) ? pstU3.Max(v => v.Value) : 0;
                    }

                    // This runs whether or not THD is selected. The threshold 8 is fixed here
                    // rather than read from Model.LimitValues, and a value of exactly 8 is not
                    // counted.
                    var countOverflowThdU1 = thdVoltagePhase1.Count(v => v.Value > 8);
                    // Dividing by expected/100 and then by 100 gives count / expected as a
                    // fraction; for example, 20 values over 8 with 1000 expected records gives
                    // 0.02.
                    Model.Thd.DayLimitExceedL1 = countOverflowThdU1 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var countOverflowThdU2 = thdVoltagePhase2.Count(v => v.Value > 8);
                    Model.Thd.DayLimitExceedL2 = countOverflowThdU2 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    var countOverflowThdU3 = thdVoltagePhase3.Count(v => v.Value > 8);
                    Model.Thd.DayLimitExceedL3 = countOverflowThdU3 / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    // The same formula applied to the full count gives the fraction of expected
                    // records present; for example, 980 of 1000 gives 0.98.
                    Model.Thd.Day95PerThdU1 = thdVoltagePhase1.Count() / (_expectedNumberOfRecordsPer10Minutes/100.0)/100.0;
                    Model.Thd.Day95PerThdU2 = thdVoltagePhase2.Count() / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;
                    Model.Thd.Day95PerThdU3 = thdVoltagePhase3.Count / (_expectedNumberOfRecordsPer10Minutes / 100.0) / 100.0;

                    // per EN50160

                    if (Model.Thd.DayLimitExceedL1 + (1 - Model.Thd.Day95PerThdU1) > 0.05)
                    {
                        // The phase fails when the exceeding share plus the missing share is above
                        // 0.05. For example, 0.03 + (1 − 0.98) = 0.05 still passes, while 0.04 +
                        // 0.02 fails. Model.Passed is only ever cleared here, never set back to
                        // true.
                        Model.Thd.DayEvalL1 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                    {
                        Model.Thd.DayEvalL1 = Verdict.Satisfied;
                    }

                    if (Model.Thd.DayLimitExceedL2 + (1 - Model.Thd.Day95PerThdU2) > 0.05)
                    {
                        // Same rule applied to phase 2.
                        Model.Thd.DayEvalL2 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                    {
                        Model.Thd.DayEvalL2 = Verdict.Satisfied;
                    }


                    if (Model.Thd.DayLimitExceedL3 + (1 - Model.Thd.Day95PerThdU3) > 0.05)
                    {
                        // Same rule applied to phase 3.
                        Model.Thd.DayEvalL3 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                    {
                        Model.Thd.DayEvalL3 = Verdict.Satisfied;
                    }


                    OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));

                    if (selection.Thd)
                    {
                        // Create histogram

                        var factor = 100.0 / thdVoltagePhase1.Count;
                        // Each value is rounded to one decimal and grouped, and each bin's count
                        // times factor gives a percentage. The factor comes from the phase 1
                        // count; for example, 200 samples gives 0.5, so a bin of 10 values becomes
                        // 5.
                        var histU1 = thdVoltagePhase1.Select(v => Math.Round(v.Value, 1)).GroupBy(d => d).Select(g => new KeyValuePair<double, double>(g.Key, g.Count() * factor)).ToList();
                        // Phases 2 and 3 reuse the factor computed from the phase 1 count.
                        var histU2 = thdVoltagePhase2.Select(v => Math.Round(v.Value, 1)).GroupBy(d => d).Select(g => new KeyValuePair<double, double>(g.Key, g.Count() * factor)).ToList();
                        var histU3 = thdVoltagePhase3.Select(v => Math.Round(v.Value, 1)).GroupBy(d => d).Select(g => new KeyValuePair<double, double>(g.Key, g.Count() * factor)).ToList();

                        var histList = CombineLists(histU1, histU2, histU3);

                        DataTables.Tables.Add(CreateDataTableDistribution(
                            " THD - Index hodnotenia, min., max., 95%", histList,
                            Model.LimitValues.ThdVeryHigh, Model.LimitValues.ThdHigh,
                            Model.LimitValues.ThdLow, Model.LimitValues.ThdVeryLow));
                    }
                }

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Errors go to the event aggregator when one is present, otherwise into
                // _errorBuilder with catalog message 2065.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(AppNames.CommonEn50160Builder, ex);
                }
                else
                {
                    _errorBuilder.AppendLine(string.Concat(AppNames.CommonEn50160Builder, MessageCatalog.GetMessage(2065), ex.Message));
                }
            }

            // Reached only after the catch block has run.
            return false;
        }

        #endregion
    }
}
