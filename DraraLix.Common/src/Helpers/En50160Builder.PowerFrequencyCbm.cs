/*
 * Evaluates the power-frequency results of an EN 50160 report from two index-paired lists:
 * _powerFrequencyX holds the frequency values and _powerFrequencyY holds the amount recorded at
 * each one. The partial class method writes coverage, interval bounds, band totals and two
 * verdicts into AppState.PowerFrequency, and clears En50160Data.Passed when a verdict fails. Chart
 * data goes out through the event aggregator, and progress is reported at 0, 50 and 100 percent.
 * Exceptions never escape: they are reported as errors, and the method returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;
using DraraLix.Common.Events;
using System.ComponentModel;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        private bool BuildPowerFrequencyCbm(UserSelection selection)
        {
            try
            {
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));

                // With no samples, both charts are still published, empty, so that any subscriber
                // redraws instead of keeping stale data. Both verdicts become NotSatisfied, but
                // this early exit returns true and leaves En50160Data.Passed untouched.
                if (_powerFrequencyX == null || _powerFrequencyX.Count == 0)
                {
                    eventAggregator?.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1267), new List<TimestampValuePair>(),
                        AppState.ChartSettings.FrequencyAxisMinimum,
                        AppState.ChartSettings.FrequencyAxisMaximum,
                        AppState.ChartSettings.DurationAxisMinimum,
                        AppState.ChartSettings.DurationAxisMaximum));
                    eventAggregator?.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1312), new List<KeyWithThreeValues>(),
                        AppState.ChartSettings.CumulatedFrequencyAxisMinimum,
                        AppState.ChartSettings.CumulatedFrequencyAxisMaximum,
                        AppState.ChartSettings.CumulatedDurationAxisMinimum,
                        AppState.ChartSettings.CumulatedDurationAxisMaximum));

                    AppState.PowerFrequency.Evaluation = Verdict.NotSatisfied.ToString();
                    AppState.PowerFrequency.ExtendedEvaluation = Verdict.NotSatisfied.ToString();

                    return true;
                }

                //collect bySeconds for each frequency
                List<KeyWithThreeValues> bySeconds = _powerFrequencyX.Select((t, i) => new KeyWithThreeValues
                {
                    Key = t.Value,
                    Value1 = _powerFrequencyY[i].Value
                }).ToList();
                OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                // StartInterval is the first frequency in list order whose Y value is positive,
                // found through that element's index in the Y list. This relies on X and Y sharing
                // order and length, which every index lookup below also assumes.
                var tmp = _powerFrequencyY.FirstOrDefault(f => f.Value > 0);

                AppState.PowerFrequency.StartInterval = _powerFrequencyX[_powerFrequencyY.IndexOf(tmp)].Value;

                double seconds = 0;

                // This is a weighted sum of frequency times amount, so the result grows with the
                // frequency values themselves. For example, X = [49.9, 50.0] and Y = [10, 20]
                // gives 499 + 1000 = 1499, and over one day the coverage is 1499 / 100 = 14.99.
                for (int i = 0; i < _powerFrequencyX.Count; i++)
                {
                    seconds += _powerFrequencyX[i].Value*_powerFrequencyY[i].Value;
                }
                AppState.PowerFrequency.Coverage = seconds / (100 * _numberOfDays);

                // EndInterval is found the same way as StartInterval, using the last positive
                // entry instead of the first.
                tmp = _powerFrequencyY.LastOrDefault(f => f.Value > 0);

                AppState.PowerFrequency.EndInterval = _powerFrequencyX[_powerFrequencyY.IndexOf(tmp)].Value;

                // With a nominal frequency of 50, the decrease band covers keys up to 49.5 and the
                // increase band covers keys from 50.5. Each total is the sum of the Y values in
                // that band.
                AppState.PowerFrequency.AbsoluteDecrease = bySeconds.Where(r => r.Key <= _nominalFrequency - 0.5)
                    .Sum(r => r.Value1);

                AppState.PowerFrequency.AbsoluteIncrease = bySeconds.Where(r => r.Key >= _nominalFrequency + 0.5)
                    .Sum(r => r.Value1);

                AppState.PowerFrequency.Norm =
                    bySeconds.Sum(r => r.Value1)/
                    _numberOfDays/
                    100; 

                // These are the wider bands: with a nominal frequency of 50, they cover keys up to
                // 47 and keys from 52.
                AppState.PowerFrequency.RelativeDecrease =
                    bySeconds.Where(r => r.Key <= _nominalFrequency - 3).Sum(r => r.Value1);
                AppState.PowerFrequency.RelativeIncrease =
                    bySeconds.Where(r => r.Key >= _nominalFrequency + 2).Sum(r => r.Value1);

                // The main verdict fails when either wide band, plus the coverage shortfall (1 -
                // Coverage), exceeds 0.5. A failure here only ever sets Passed to false and never
                // sets it back to true.
                if (AppState.PowerFrequency.RelativeDecrease +
                    (1 - AppState.PowerFrequency.Coverage) > 0.5 ||
                     AppState.PowerFrequency.RelativeIncrease +
                     (1 - AppState.PowerFrequency.Coverage) > 0.5)
                {
                    AppState.PowerFrequency.Evaluation = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    AppState.PowerFrequency.Evaluation = Verdict.Satisfied.ToString();
                }

                // The extended figures are plain copies of the narrow-band totals and the norm.
                AppState.PowerFrequency.ExtendedDecrease = AppState.PowerFrequency.AbsoluteDecrease;
                AppState.PowerFrequency.ExtendedIncrease = AppState.PowerFrequency.AbsoluteIncrease;
                AppState.PowerFrequency.ExtendedNorm = AppState.PowerFrequency.Norm;


                // These recomputations use the same thresholds over the unchanged bySeconds, so
                // they produce the same values as before.
                AppState.PowerFrequency.RelativeDecrease =
                    bySeconds.Where(r => r.Key <= _nominalFrequency - 3).Sum(r => r.Value1);

                

                AppState.PowerFrequency.RelativeIncrease =
                    bySeconds.Where(r => r.Key >= _nominalFrequency + 2).Sum(r => r.Value1);

                

                AppState.PowerFrequency.ExtendedCoverage = AppState.PowerFrequency.Coverage;
            
                // The extended verdict uses a threshold of 0, so any amount at or beyond 0.5 from
                // nominal fails it. A coverage below 1 also fails it. It passes only when both
                // narrow-band totals are zero and coverage is at least 1.
                if (AppState.PowerFrequency.ExtendedDecrease +
                     (1 - AppState.PowerFrequency.ExtendedCoverage) > 0 ||
                     AppState.PowerFrequency.ExtendedIncrease +
                     (1 - AppState.PowerFrequency.ExtendedCoverage) > 0)
                {
                    AppState.PowerFrequency.ExtendedEvaluation = Verdict.NotSatisfied.ToString();
                    En50160Data.Passed = false;
                }
                else
                {
                    AppState.PowerFrequency.ExtendedEvaluation = Verdict.Satisfied.ToString();
                }

                // Charts are published only when the selection is aggregated by hour. Otherwise
                // the method finishes without sending any chart data.
                if (selection.AggregatedByHour)
                {
                    //merge records that share the same key
                    var pfCummulated = new List<KeyWithThreeValues>();
                    foreach (var record in bySeconds)
                    {
                        //check if there is already same item as this one
                        var existing = pfCummulated.FirstOrDefault(r => r.Key == record.Key);
                        if (existing != null)
                        {
                            //found this item, update its value
                            existing.Value1 = (existing.Value1 + record.Value1)/2; //average
                        }
                        else
                        {
                            pfCummulated.Add(record);
                        }
                    }

                    // The frequency chart is sent with an empty list, and only the cumulated chart
                    // receives the merged records.
                    eventAggregator?.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1267), new List<TimestampValuePair>(),
                        AppState.ChartSettings.FrequencyAxisMinimum,
                        AppState.ChartSettings.FrequencyAxisMaximum,
                        AppState.ChartSettings.DurationAxisMinimum,
                        AppState.ChartSettings.DurationAxisMaximum));
                    eventAggregator?.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1312), pfCummulated,
                        AppState.ChartSettings.CumulatedFrequencyAxisMinimum,
                        AppState.ChartSettings.CumulatedFrequencyAxisMaximum,
                        AppState.ChartSettings.CumulatedDurationAxisMinimum,
                        AppState.ChartSettings.CumulatedDurationAxisMaximum));
                }

                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Without an aggregator, the message goes into _errorBuilder so that it can be
                // collected later. Either way, execution falls through to return false.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError("Cbm tuple calculation failed.", ex);
                }
                else
                {
                    _errorBuilder.AppendLine(string.Format("Cbm tuple calculation failed. Reason: {0}", ex.Message));
                }
            }
            return false;
        }
    }
}
