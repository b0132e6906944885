using System;
using System.Collections.Generic;
using System.Linq;
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Classes;
using DraraLix.DataLayer;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        private bool BuildPowerFrequencyCbm(UserSelection selection)
        {
            try
            {
                Mediation.Instance.ProgressBarValue = 0;

                // With no data, both charts get empty series, both ratings are set to FAIL, and
                // the call still returns true.
                if (_powerFrequencyX == null || _powerFrequencyX.Count == 0)
                {
                    EventAggregator.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1267), new List<TimestampValuePair>(),
                        AppState.Instance.ChartSettings.FrequencyAxisMinimum,
                        AppState.Instance.ChartSettings.FrequencyAxisMaximum,
                        AppState.Instance.ChartSettings.DurationAxisMinimum,
                        AppState.Instance.ChartSettings.DurationAxisMaximum));
                    EventAggregator.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1312), new List<KeyWithThreeValues>(),
                        AppState.Instance.ChartSettings.CumulatedFrequencyAxisMinimum,
                        AppState.Instance.ChartSettings.CumulatedFrequencyAxisMaximum,
                        AppState.Instance.ChartSettings.CumulatedDurationAxisMinimum,
                        AppState.Instance.ChartSettings.CumulatedDurationAxisMaximum));

                    AppState.Instance.PowerFrequency.Evaluation = EvaluationEnum.FAIL.ToString();
                    AppState.Instance.PowerFrequency.ExtendedEvaluation = EvaluationEnum.FAIL.ToString();

                    return true;
                }

                //collect bySeconds for each frequency
                List<KeyWithThreeValues> bySeconds = _powerFrequencyX.Select((t, i) => new KeyWithThreeValues
                {
                    Key = t.Value,
                    Value = _powerFrequencyY[i].Value
                }).ToList();
                Mediation.Instance.ProgressBarValue = 50;

                var tmp = _powerFrequencyY.FirstOrDefault(f => f.Value > 0);

                // The bin value is looked up by the position of the first positive count in
                // _powerFrequencyY. If none is positive, the lookup throws and the catch returns
                // false.
                AppState.Instance.PowerFrequency.StartInterval = _powerFrequencyX[_powerFrequencyY.IndexOf(tmp)].Value;

                double seconds = 0;

                for (int i = 0; i < _powerFrequencyX.Count; i++)
                {
                    seconds += _powerFrequencyX[i].Value*_powerFrequencyY[i].Value;
                }
                // Coverage is the sum of bin value times seconds, scaled by 100 per day. For
                // example, 7 days with a weighted sum of 700 gives 7.0.
                AppState.Instance.PowerFrequency.Coverage = seconds / (100 * _numberOfDays);

                tmp = _powerFrequencyY.LastOrDefault(f => f.Value > 0);

                // Uses the same lookup with the last positive count, giving the upper end of the
                // measured range.
                AppState.Instance.PowerFrequency.EndInterval = _powerFrequencyX[_powerFrequencyY.IndexOf(tmp)].Value;

                AppState.Instance.PowerFrequency.AbsoluteDecrease = bySeconds.Where(r => r.Key <= _nominalFrequency - 0.5)
                    .Sum(r => r.Value);

                AppState.Instance.PowerFrequency.AbsoluteIncrease = bySeconds.Where(r => r.Key >= _nominalFrequency + 0.5)
                    .Sum(r => r.Value);

                // Norm is total seconds over days over 100. For example, 70000 seconds over 7 days
                // gives 100.
                AppState.Instance.PowerFrequency.Norm =
                    bySeconds.Sum(r => r.Value)/
                    _numberOfDays/
                    100; 

                // Fails when the relative time plus the uncovered share, 1 minus Coverage, exceeds
                // 0.5. This step and the extended check both clear IsSuccessful but never set it
                // back to true.
                if (AppState.Instance.PowerFrequency.RelativeDecrease +
                    (1 - AppState.Instance.PowerFrequency.Coverage) > 0.5 ||
                     AppState.Instance.PowerFrequency.RelativeIncrease +
                     (1 - AppState.Instance.PowerFrequency.Coverage) > 0.5)
                {
                    AppState.Instance.PowerFrequency.Evaluation = EvaluationEnum.FAIL.ToString();
                    AppState.Instance.IsSuccessful = false;
                }
                else
                {
                    AppState.Instance.PowerFrequency.Evaluation = EvaluationEnum.OK.ToString();
                }

                // The extended figures reuse the ±0.5 Hz sums, Norm and Coverage computed above.
                AppState.Instance.PowerFrequency.ExtendedDecrease = AppState.Instance.PowerFrequency.AbsoluteDecrease;
                AppState.Instance.PowerFrequency.ExtendedIncrease = AppState.Instance.PowerFrequency.AbsoluteIncrease;
                AppState.Instance.PowerFrequency.ExtendedNorm = AppState.Instance.PowerFrequency.Norm;


                // The relative limits are asymmetric: at or below nominal minus 3 Hz, and at or
                // above nominal plus 2 Hz.
                AppState.Instance.PowerFrequency.RelativeDecrease =
                    bySeconds.Where(r => r.Key <= _nominalFrequency - 3).Sum(r => r.Value);

                

                AppState.Instance.PowerFrequency.RelativeIncrease =
                    bySeconds.Where(r => r.Key >= _nominalFrequency + 2).Sum(r => r.Value);

                

                AppState.Instance.PowerFrequency.ExtendedCoverage = AppState.Instance.PowerFrequency.Coverage;
            
                // The extended rating has a zero threshold. Any time at or beyond ±0.5 Hz, or any
                // coverage below 1, fails it.
                if (AppState.Instance.PowerFrequency.ExtendedDecrease +
                     (1 - AppState.Instance.PowerFrequency.ExtendedCoverage) > 0 ||
                     AppState.Instance.PowerFrequency.ExtendedIncrease +
                     (1 - AppState.Instance.PowerFrequency.ExtendedCoverage) > 0)
                {
                    AppState.Instance.PowerFrequency.ExtendedEvaluation = EvaluationEnum.FAIL.ToString();
                    AppState.Instance.IsSuccessful = false;
                }
                else
                {
                    AppState.Instance.PowerFrequency.ExtendedEvaluation = EvaluationEnum.OK.ToString();
                }

                if (selection.AggregatedByHour)
                {
                    //merge records that share the same key
                    var pfCummulated = new List<KeyWithThreeValues>();
                    foreach (var record in bySeconds)
                    {
                        //check if there is already same item as this one
                        var fav = pfCummulated.FirstOrDefault(r => r.Key == record.Key);
                        // Averages pairwise in arrival order, so later duplicates weigh more. For
                        // example, 10, 20 and 30 give 15 and then 22.5, not 20.
                        if (fav != null)
                        {
                            //found this item, update its value
                            fav.Value = (fav.Value + record.Value)/2; //average
                        }
                        else
                        {
                            // Adds the bySeconds element itself, not a copy. Averaging later
                            // changes that same object.
                            pfCummulated.Add(record);
                        }
                    }

                    // The hourly view publishes an empty time series, so only the cumulated chart
                    // shows data.
                    EventAggregator.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1267), new List<TimestampValuePair>(),
                        AppState.Instance.ChartSettings.FrequencyAxisMinimum,
                        AppState.Instance.ChartSettings.FrequencyAxisMaximum,
                        AppState.Instance.ChartSettings.DurationAxisMinimum,
                        AppState.Instance.ChartSettings.DurationAxisMaximum));
                    EventAggregator.GetEvent<ChartDataEvent>().Publish(new ChartData(this, MessageCatalog.GetMessage(1312), pfCummulated,
                        AppState.Instance.ChartSettings.CumulatedFrequencyAxisMinimum,
                        AppState.Instance.ChartSettings.CumulatedFrequencyAxisMaximum,
                        AppState.Instance.ChartSettings.CumulatedDurationAxisMinimum,
                        AppState.Instance.ChartSettings.CumulatedDurationAxisMaximum));
                }

                Mediation.Instance.ProgressBarValue = 100;
                return true;
            }
            catch (Exception ex)
            {
                // Errors go to the event aggregator when one exists. Otherwise they are kept in
                // the error text.
                if (eventAggregator != null)
                {
                    eventAggregator.Publish(new ExceptionEvent(new Exception(string.Format("Cbm tuple calculation failed."), ex)));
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
