/*
 * Builds the long-term flicker and voltage unbalance sections of an EN 50160 report, writing
 * figures into the shared Model and tables into DataTables. Each builder loads average and maximum
 * series for the current source from a fresh database context. When its section is selected, it
 * adds an over-time table and fills minimum, average and maximum. It then judges the share of
 * readings over a limit, plus the share of expected readings that are missing, against a 5%
 * allowance. The over-limit and availability figures are computed from the _flickerU1, _flickerU2,
 * _flickerU3 and _voltageUnbalance readings even when the section is not selected, and a selected
 * section also gets a 0.1-wide distribution table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using Microsoft.VisualBasic;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Returns true when the section is built and false after an error has been reported.
        /// Model.Passed is only ever set to false in these builders, so one failing phase leaves
        /// the whole report failed.
        /// </summary>
        private bool BuildLongTermFlicker(UserSelection selection)
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // The context is created inside the outer try so that a constructor failure is
                // still caught, and the inner finally disposes it even when a query throws.
                var ctx = new DraraLixDbContext();
                try
                {
                    if (selection.Flicker)
                    {
                        // One qualifier is reused for all six queries, and only Phase and
                        // ValueType change between them. The three Average queries must run before
                        // ValueType switches to Maximum, and Phase is reset to AN before the
                        // Maximum queries.
                        var qualifier = new MeasurementInfo();
                        qualifier.SourceId = _source.Id;
                        qualifier.ChannelId = 0;
                        qualifier.Phase = Phase.AN;
                        qualifier.QuantityType = QuantityType.ValueLog;
                        qualifier.QuantityMeasured = QuantityMeasured.Voltage;
                        qualifier.QuantityUnit = QuantityUnit.None;

                        qualifier.ValueType = SeriesValueType.Average;
                        qualifier.QuantityCharacteristic = QuantityCharacteristic.FlickerPLT;

                        // The Average Plt series u1 to u3 feed only the minimum figures, and the
                        // Maximum series iu1 to iu3 feed only the maximum figures.
                        var u1 = GetMeasurementData(ctx, qualifier);
                        qualifier.Phase = Phase.BN;
                        var u2 = GetMeasurementData(ctx, qualifier);
                        qualifier.Phase = Phase.CN;
                        var u3 = GetMeasurementData(ctx, qualifier);

                        qualifier.ValueType = SeriesValueType.Maximum;
                        qualifier.Phase = Phase.AN;
                        var iu1 = GetMeasurementData(ctx, qualifier);
                        qualifier.Phase = Phase.BN;
                        var iu2 = GetMeasurementData(ctx, qualifier);
                        qualifier.Phase = Phase.CN;
                        var iu3 = GetMeasurementData(ctx, qualifier);

                        // The three per-phase readings are merged into 10-minute groups so that
                        // one over-time table row holds all phases.
                        var groupedValues = CombineLists(_flickerU1, _flickerU2, _flickerU3, 10,
                            DateInterval.Minute);
                        DataTables.Tables.Add(CreateDataTableOverTime("Instantaneous Flicker", groupedValues,
                            Model.LimitValues.FlickerVeryHigh, Model.LimitValues.FlickerHigh,
                            Model.LimitValues.FlickerLow, Model.LimitValues.FlickerVeryLow));
                        OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                        // Min, Average and Max throw on an empty sequence, so each figure falls
                        // back to 0 when its list has no entries. The average comes from the
                        // stored readings rather than from a queried series.
                        Model.LongTermFlicker.MinU1 = u1.Count <= 0 ? 0d : u1.Min(v => v.Value);
                        Model.LongTermFlicker.AvgU1 = _flickerU1.Count > 0 ? _flickerU1.Average(v => v.Value) : 0d;
                        Model.LongTermFlicker.MaxU1 = iu1.Count > 0 ? iu1.Max(v => v.Value) : 0d;

                        Model.LongTermFlicker.MinU2 = u2.Count > 0 ? u2.Min(v => v.Value) : 0d;
                        Model.LongTermFlicker.AvgU2 = _flickerU2.Count > 0 ? _flickerU2.Average(v => v.Value) : 0d;
                        Model.LongTermFlicker.MaxU2 = iu2.Count > 0 ? iu2.Max(v => v.Value) : 0d;

                        Model.LongTermFlicker.MinU3 = u3.Count > 0 ? u3.Min(v => v.Value) : 0d;
                        Model.LongTermFlicker.AvgU3 = _flickerU3.Count > 0 ? _flickerU3.Average(v => v.Value) : 0d;
                        Model.LongTermFlicker.MaxU3 = iu3.Count > 0 ? iu3.Max(v => v.Value) : 0d;
                    }

                    //Channel-In-Spec:
                    var limit = _flickerU1.Count(v => v.Value > 1d);
                    // Readings above 1 count as over the limit. Dividing by expected/100 and then
                    // by 100 gives a fraction of the expected records: with 84 expected and 4
                    // over, 4 / 0.84 = 4.76, and 4.76 / 100 = 0.0476.
                    Model.LongTermFlicker.NotSatisfiedU1 =
                        (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                    limit = _flickerU2.Count(v => v.Value > 1d);
                    Model.LongTermFlicker.NotSatisfiedU2 =
                        (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                    limit = _flickerU3.Count(v => v.Value > 1d);
                    Model.LongTermFlicker.NotSatisfiedU3 =
                        (limit / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                    // Availability is the fraction of expected records present, so 84 readings out
                    // of 84 expected gives 1.0.
                    Model.LongTermFlicker.AvailableU1 =
                        (_flickerU1.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;
                    Model.LongTermFlicker.AvailableU2 =
                        (_flickerU2.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;
                    Model.LongTermFlicker.AvailableU3 =
                        (_flickerU3.Count / (_expectedNumberOfRecordsPer2Hours / 100d)) / 100d;

                    //Check the general status: if one is above 95%- 100% not satisfied
                    if ((Model.LongTermFlicker.NotSatisfiedU1 +
                        (1d - Model.LongTermFlicker.AvailableU1) > 0.05))
                    {
                        // This branch is reached when the over-limit share plus the missing share
                        // exceeds 0.05. For example, 0.04 over the limit with 0.98 available gives
                        // 0.04 + 0.02 = 0.06, so the phase fails.
                        Model.LongTermFlicker.AvailabilityStateU1 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                        Model.LongTermFlicker.AvailabilityStateU1 = Verdict.Satisfied;

                    if ((Model.LongTermFlicker.NotSatisfiedU2 +
                        (1d - Model.LongTermFlicker.AvailableU2) > 0.05))
                    {
                        Model.LongTermFlicker.AvailabilityStateU2 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                        Model.LongTermFlicker.AvailabilityStateU2 = Verdict.Satisfied;

                    if ((Model.LongTermFlicker.NotSatisfiedU3 +
                        (1d - Model.LongTermFlicker.AvailableU3) > 0.05))
                    {
                        Model.LongTermFlicker.AvailabilityStateU3 = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                        Model.LongTermFlicker.AvailabilityStateU3 = Verdict.Satisfied;

                    // Progress 70 is reported whether or not the section is selected.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));

                    if (selection.Flicker)
                    {
                        var shares = new ClassShareCalculator();
                        // The factor turns group counts into percentages of all readings of the
                        // phase. With no readings it becomes infinity rather than throwing. Each
                        // phase has its own calculator, so its shares are scaled by its own count.
                        shares.factor = 100d / _flickerU1.Count;
                        var sharesU2 = new ClassShareCalculator();
                        sharesU2.factor = 100d / _flickerU2.Count;
                        var sharesU3 = new ClassShareCalculator();
                        sharesU3.factor = 100d / _flickerU3.Count;
                        // Rounding to one decimal puts readings into 0.1-wide bins, so 0.62 and
                        // 0.58 both land in the 0.6 bin.
                        var u1Values = _flickerU1.Select(v => Math.Round(v.Value, 1));
                        // Each phase's groups go through a different projection method on its own
                        // calculator.
                        var u1Hist = u1Values.GroupBy(d => d).Select(shares.ProjectGroupCount).ToList();
                        var u2Values = _flickerU2.Select(v => Math.Round(v.Value, 1));
                        var u2Hist = u2Values.GroupBy(d => d).Select(sharesU2.ProjectGroupCountB).ToList();
                        var u3Values = _flickerU3.Select(v => Math.Round(v.Value, 1));
                        var u3Hist = u3Values.GroupBy(d => d).Select(sharesU3.ProjectGroupCountC).ToList();
                        // CombineLists merges the three per-phase histograms into rows that carry
                        // one value per phase for the distribution table.
                        List<KeyWithThreeValues> resultHist = CombineLists(u1Hist, u2Hist, u3Hist);

                        DataTables.Tables.Add(CreateDataTableDistribution("Instantaneous Flicker Severity Distribution", resultHist,
                            Model.LimitValues.FlickerVeryHigh, Model.LimitValues.FlickerHigh,
                            Model.LimitValues.FlickerLow, Model.LimitValues.FlickerVeryLow));
                    }
                }
                finally
                {
                    if (ctx != null)
                        ctx.Dispose();
                }
                // Progress 100 is reported only on success; after an exception, control skips
                // straight to the catch.
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // The error goes to the event aggregator when one is present. Otherwise the
                // message and the exception text are appended to _errorBuilder for later reading.
                if (eventAggregator != null)
                    eventAggregator.PublicError(Resources.ErrorBuildingLongTermFlicker, ex);
                else
                    _errorBuilder.Append(Resources.ErrorBuildingLongTermFlicker + "  " + ex);
            }
            // This is reached only after an exception has been caught and reported.
            return false;
        }

        /// <summary>
        /// Follows the same steps as the flicker builder, but for a single unbalance series checked
        /// against a 2% limit over 10-minute records.
        /// </summary>
        private bool BuildVoltageImbalance(UserSelection selection)
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                var ctx = new DraraLixDbContext();
                try
                {
                    if (selection.VoltageImbalance)
                    {
                        // Phase.None with a Percent unit selects one combined unbalance series
                        // instead of one series per phase.
                        var quant = new MeasurementInfo();
                        quant.SourceId = _source.Id;
                        quant.ChannelId = 0;
                        quant.Phase = Phase.None;
                        quant.QuantityType = QuantityType.ValueLog;
                        quant.QuantityMeasured = QuantityMeasured.Voltage;
                        quant.QuantityUnit = QuantityUnit.Percent;

                        // mean
                        quant.ValueType = SeriesValueType.Average;
                        // Characteristic S2S1 is queried first as the Average series and then,
                        // with only ValueType changed, as the Maximum series.
                        quant.QuantityCharacteristic = QuantityCharacteristic.S2S1;
                        var pql1 = GetMeasurementData(ctx, quant);
                        //integral
                        quant.ValueType = SeriesValueType.Maximum;
                        var iql1 = GetMeasurementData(ctx, quant);

                        // The average series, the stored readings and the maximum series become
                        // the three columns of each 10-minute group.
                        var groupedValues = CombineLists(pql1, _voltageUnbalance, iql1, 10,
                            DateInterval.Minute);
                        DataTables.Tables.Add(CreateDataTableOverTime("Voltage Unbalance", groupedValues,
                            Model.LimitValues.UnbalanceVeryHigh, Model.LimitValues.UnbalanceHigh,
                            Model.LimitValues.UnbalanceLow, Model.LimitValues.UnbalanceVeryLow));

                        OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                        // Each figure falls back to 0 when its list is empty, because Min, Average
                        // and Max throw on an empty sequence.
                        Model.VoltageImbalance.MinValue =
                            pql1.Count <= 0 ? 0d : pql1.Min(v => v.Value);
                        Model.VoltageImbalance.AvgValue =
                            _voltageUnbalance.Count > 0 ? _voltageUnbalance.Average(v => v.Value) : 0d;
                        Model.VoltageImbalance.MaxValue =
                            iql1.Count > 0 ? iql1.Max(v => v.Value) : 0d;
                    }

                    //Channel-In-Spec:
                    var limit = _voltageUnbalance.Count(v => v.Value > 2d);
                    // Readings above 2 count as over the limit, measured against the expected
                    // 10-minute records. With 1008 expected and 20 over, 20 / 10.08 / 100 gives
                    // 0.0198.
                    Model.VoltageImbalance.NoOfNotSatisfied =
                        (limit / (_expectedNumberOfRecordsPer10Minutes / 100d)) / 100d;
                    // This holds the fraction of expected records present, and the check below
                    // uses it as availability.
                    Model.VoltageImbalance.EstimateNotSatisfied =
                        (_voltageUnbalance.Count / (_expectedNumberOfRecordsPer10Minutes / 100d)) / 100d;

                    // The same 5% allowance applies here: the over-limit share plus the missing
                    // share must not exceed 0.05.
                    if ((Model.VoltageImbalance.NoOfNotSatisfied +
                        (1d - Model.VoltageImbalance.EstimateNotSatisfied) > 0.05))
                    {
                        Model.VoltageImbalance.DataAvailabilityState = Verdict.NotSatisfied;
                        Model.Passed = false;
                    }
                    else
                        Model.VoltageImbalance.DataAvailabilityState = Verdict.Satisfied;

                    OnTaskProgressChanged(new ProgressChangedEventArgs(70, null));

                    if (selection.VoltageImbalance)
                    {
                        var builder = new KeyWithThreeValuesBuilder();
                        // A single builder scales every bin by 100 over the reading count. With no
                        // readings the factor becomes infinity instead of throwing.
                        builder.factor = 100d / _voltageUnbalance.Count;
                        var kpVals = _voltageUnbalance.Select(v => Math.Round(v.Value, 1));
                        // Values are rounded into 0.1-wide bins, and each group is turned into one
                        // distribution row by the builder.
                        var resultKp = kpVals.GroupBy(d => d).Select(builder.BuildKeyWithThreeValues).ToList();
                        DataTables.Tables.Add(CreateDataTableDistribution("Voltage Unbalance Distribution", resultKp,
                            Model.LimitValues.UnbalanceVeryHigh, Model.LimitValues.UnbalanceHigh,
                            Model.LimitValues.UnbalanceLow, Model.LimitValues.UnbalanceVeryLow));
                    }
                }
                finally
                {
                    if (ctx != null)
                        ctx.Dispose();
                }
                // Progress 100 is reported only when no exception occurred.
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // The error is routed the same way as in the flicker builder: to the aggregator
                // when present, otherwise to _errorBuilder.
                if (eventAggregator != null)
                    eventAggregator.PublicError(Resources.ErrorBuildingVoltageImbalance, ex);
                else
                    _errorBuilder.Append(Resources.ErrorBuildingVoltageImbalance + "  " + ex);
            }
            // This is reached only after an exception has been caught and reported.
            return false;
        }
    }
}
