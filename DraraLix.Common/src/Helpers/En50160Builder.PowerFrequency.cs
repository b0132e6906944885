/*
 * Works out power-frequency compliance figures and chart tables for the report.
 * BuildPowerFrequency opens a database context, loads minimum and maximum frequency series, and
 * merges them with the _powerFrequency samples into an over-time table. It then tests
 * _powerFrequency against a narrow and a wide band around _nominalFrequency, which sets violation
 * shares, data quality and results on Model, and it adds a distribution table. The summary helpers
 * turn records into correct, missing and violation percentages, clamp them with FixGraphBug, and
 * raise a missing-data compliance event when data is short. Each method logs its local values on
 * error and rethrows, except for BuildPowerFrequency's inner handler.
 */
using System;
using App.Markers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.VisualBasic;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// When correctData is below graphStart, raises it to graphStart and shrinks the other two
        /// values so all three fit in 100; otherwise it returns correctData and leaves the refs
        /// alone. Example: graphStart 90, correct 80, missing 15, violation 5 gives width 10 and
        /// correct 90, missing is clamped to 10, violation 5 fits, and 15 &gt; 10 cuts missing to
        /// 5, so the total is 100.
        /// </summary>
        private static float FixGraphBug(int graphStart, float correctData, ref float missingData, ref float limitViolation)
        {
            var width = 0;
            try
            {
                width = 100 - graphStart;
                if (correctData < graphStart)
                {
                    correctData = graphStart;
                    if (missingData > width) missingData = width;

                    // Violation has priority: if it alone exceeds the width, it takes the whole
                    // width and missing is zeroed.
                    if (limitViolation > width)
                    {
                        limitViolation = width;
                        missingData = 0;
                    }
                    else if ((limitViolation + missingData) > width)
                    {
                        missingData = width - limitViolation;
                    }
                }
                return correctData;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, graphStart, correctData, missingData, limitViolation, width);
                throw;
            }
        }

        /// <summary>
        /// Builds the query key for the frequency series; the Zenremex device reads fundamental
        /// frequency in hertz on L1, the other device a percent delta deviation on the total phase.
        /// </summary>
        private MeasurementInfo GetFreqMeasurementInfo()
        {
            // Declared outside the try so that the catch can log whatever was built.
            MeasurementInfo info = null;
            MeasurementInfo infoZenremex = null;
            MeasurementInfo infoZalvevex = null;
            try
            {
                // Each call builds a new instance, so a caller can change the returned key without
                // affecting other callers.
                if (_isCbmPqDevice)
                {
                    infoZenremex = new MeasurementInfo();
                    infoZenremex.SourceId = _source.Id;
                    infoZenremex.ChannelId = 0;
                    infoZenremex.Phase = Phase.AN;
                    infoZenremex.QuantityType = QuantityType.ValueLog;
                    infoZenremex.QuantityMeasured = QuantityMeasured.Voltage;
                    infoZenremex.QuantityUnit = QuantityUnit.Hertz;
                    infoZenremex.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                    infoZenremex.ValueType = SeriesValueType.Frequency;
                    info = infoZenremex;
                }
                else
                {
                    infoZalvevex = new MeasurementInfo();
                    infoZalvevex.SourceId = _source.Id;
                    infoZalvevex.ChannelId = 0;
                    infoZalvevex.Phase = Phase.Total;
                    infoZalvevex.QuantityType = QuantityType.ValueLog;
                    infoZalvevex.QuantityMeasured = QuantityMeasured.Voltage;
                    infoZalvevex.QuantityUnit = QuantityUnit.Percent;
                    infoZalvevex.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                    infoZalvevex.ValueType = SeriesValueType.Average;
                    info = infoZalvevex;
                }
                return info;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, info, infoZenremex, infoZalvevex);
                throw;
            }
        }

        /// <summary>
        /// timeElement chooses both the expected record count and the missing-timestamp finder.
        /// "yParVoltage" takes the 2-hour count, "xParVoltage" takes the 10-second count, and any
        /// other value, null included, takes the 10-minute count.
        /// </summary>
        private void CalculateSummaryValues(List<TimestampValuePair> data, float lowLimit, float highLimit, float fallback1, float fallback2, float fallback3, out float correctData, out float missingData, out float limitViolation, int interval, string timeElement)
        {
            var actualNumber = 0;
            List<TimestampValuePair> missing = null;
            var count = 0;
            correctData = 0;
            missingData = 0;
            limitViolation = 0;
            try
            {
                switch (timeElement)
                {
                    case "yParVoltage":
                        actualNumber = _expectedNumberOfRecordsPer2Hours;
                        missing = FindMissingTimestampsLong(data, interval);
                        break;
                    case "xParVoltage":
                        actualNumber = _expectedNumberOfRecordsPer10Seconds;
                        missing = FindMissingTimestampsShort(data, interval);
                        break;
                    default:
                        actualNumber = _expectedNumberOfRecordsPer10Minutes;
                        missing = FindMissingTimestampsMedium(data, interval);
                        break;
                }

                // missingData is 100 minus the list's size as a percent of the expected count.
                // Example: expected 1008 and 504 entries give 100 − 504 / 10.08 = 50.
                if (missing.Count() > 0)
                {
                    missingData = 100 - (missing.Count() / (actualNumber / 100f));
                    // The event is raised only when the computed share is positive.
                    if (missingData > 0) Model.RaiseCheckComplianceEvent(En50160Status.MissingData);
                    // The limits themselves count as violations, since the tests are inclusive.
                    count = missing.Count(k => k.Value <= lowLimit || k.Value >= highLimit);
                    limitViolation = count / (actualNumber / 100f);
                    correctData = 100 - missingData - limitViolation;
                    // fallback1 is truncated to int and acts as the floor for correctData.
                    correctData = FixGraphBug((int) fallback1, correctData, ref missingData, ref limitViolation);
                }
                else
                {
                    // An empty list takes the caller's fallback values and always raises the
                    // missing-data event.
                    correctData = fallback1;
                    missingData = fallback2;
                    limitViolation = fallback3;
                    Model.RaiseCheckComplianceEvent(En50160Status.MissingData);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, data, lowLimit, highLimit, fallback1, fallback2, fallback3, correctData, missingData, limitViolation, interval, timeElement, actualNumber, missing, count);
                throw;
            }
        }

        /// <summary>
        /// dataX holds values and dataY holds a weight for each record, paired by index, so both
        /// lists must be non-empty and of equal length. Otherwise all three outputs take the
        /// fallbacks and the missing-data event is raised. The weights are averaged over
        /// _numberOfDays.
        /// </summary>
        private void CalculateSummaryValuesFreqZenremex(List<TimestampValuePair> dataX, List<TimestampValuePair> dataY, float lowLimit, float highLimit, float fallback1, float fallback2, float fallback3, out float correctData, out float missingData, out float limitViolation)
        {
            float count1 = 0;
            var index = 0;
            correctData = 0;
            missingData = 0;
            limitViolation = 0;
            try
            {
                if (dataX.Count() > 0 && dataY.Count() > 0)
                {
                    if (dataX.Count() == dataY.Count())
                    {
                        // num of broken records
                        missingData = 100f - (float)dataY.Sum(d => d.Value) / _numberOfDays;
                        if (missingData > 0) Model.RaiseCheckComplianceEvent(En50160Status.MissingData);
                        count1 = 0;
                        for (index = 0; index < dataX.Count(); index++)
                        {
                            // Only values strictly between the limits are skipped; a value equal
                            // to a limit adds its weight to the violations.
                            if (dataX[index].Value > lowLimit && dataX[index].Value < highLimit) continue;
                            count1 += (float)dataY[index].Value;
                        }
                        // Example: two out-of-range records with weights 14 and 7 over 7 days give
                        // a violation of 3.
                        limitViolation = count1 / _numberOfDays;
                        correctData = 100 - missingData - limitViolation;
                        correctData = FixGraphBug((int)fallback1, correctData, ref missingData, ref limitViolation);
                    }
                    else
                    {
                        correctData = fallback1;
                        missingData = fallback2;
                        limitViolation = fallback3;
                        Model.RaiseCheckComplianceEvent(En50160Status.MissingData);
                    }
                }
                else
                {
                    correctData = fallback1;
                    missingData = fallback2;
                    limitViolation = fallback3;
                    Model.RaiseCheckComplianceEvent(En50160Status.MissingData);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, dataX, dataY, lowLimit, highLimit, fallback1, fallback2, fallback3, correctData, missingData, limitViolation, count1, index);
                throw;
            }
        }

        /// <summary>
        /// Returns true on success. An error in the calculation is published through
        /// eventAggregator, or appended to _errorBuilder when there is none, and the method returns
        /// false. The outer catch only sees errors raised while reporting; it logs them and
        /// rethrows.
        /// </summary>
        private bool BuildPowerFrequency(UserSelection selection)
        {
            DraraLixDbContext db = null;
            MeasurementInfo info = null;
            List<TimestampValuePair> data = null, maxData = null;
            List<TimestampWithThreeValues> values = null;
            MeasurementInfo infoZalvevexFreq = null;
            var countBelow = 0;
            var countAbove = 0;
            IEnumerable<double> binnedValues = null;
            List<KeyWithThreeValues> chartTable = null;

            Exception ex = null;

            try
            {
                try
                {
                    OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                    // The finally below disposes the context even when a query or a table step
                    // throws.
                    db = new DraraLixDbContext();
                    try
                    {
                        // Without this selection only the pass/fail figures are computed; no
                        // tables and no min, mean or max are set.
                        if (selection.PowerFrequency)
                        {
                            infoZalvevexFreq = new MeasurementInfo();
                            infoZalvevexFreq.SourceId = _source.Id;
                            infoZalvevexFreq.ChannelId = 0;
                            infoZalvevexFreq.Phase = Phase.Total;
                            infoZalvevexFreq.QuantityType = QuantityType.ValueLog;
                            infoZalvevexFreq.QuantityMeasured = QuantityMeasured.Voltage;
                            infoZalvevexFreq.QuantityUnit = QuantityUnit.Percent;
                            infoZalvevexFreq.QuantityCharacteristic = QuantityCharacteristic.Frequency;
                            infoZalvevexFreq.ValueType = SeriesValueType.Minimum;
                            info = infoZalvevexFreq;
                            // The minimum series is first asked for on the total phase and, if
                            // that returns nothing, again with Phase.None.
                            data = GetMeasurementData(db, info);
                            if (data.Count() == 0)
                            {
                                info.Phase = Phase.None;
                                data = GetMeasurementData(db, info);
                            }

                            // The same info object is changed, so the maximum query uses whichever
                            // phase the minimum query ended on.
                            info.ValueType = SeriesValueType.Maximum;
                            maxData = GetMeasurementData(db, info);
                            // Minimum, sampled and maximum series are merged, with 10 and
                            // DateInterval.Minute passed as the step.
                            values = CombineLists(data, _powerFrequency, maxData, 10, DateInterval.Minute);
                            DataTables.Tables.Add(CreateDataTableOverTime(PowerFrequencyTexts.FreqStart, values, Model.LimitValues.FrequencyVeryHigh, Model.LimitValues.FrequencyHigh, Model.LimitValues.FrequencyLow, Model.LimitValues.FrequencyVeryLow));

                            OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));
                            // The guards give 0 for empty lists, since LINQ Min, Average and Max
                            // throw on an empty sequence.
                            Model.PowerFrequency.MeasuredMin1 = data.Count() > 0 ? data.Min(v => v.Value) : 0;
                            Model.PowerFrequency.MeasuredMean1 = _powerFrequency.Count() > 0 ? _powerFrequency.Average(v => v.Value) : 0;
                            Model.PowerFrequency.MeasuredMax1 = maxData.Count() > 0 ? maxData.Max(v => v.Value) : 0;
                        }

                        // Narrow band: strictly more than 0.5 below or above nominal.
                        countBelow = _powerFrequency.Count(v => v.Value < _nominalFrequency - 0.5);
                        countAbove = _powerFrequency.Count(v => v.Value > _nominalFrequency + 0.5);

                        // Dividing by expected/100 and then by 100 yields a fraction from 0 to 1,
                        // which equals count / expected. Example: expected 60480 and 605 samples
                        // below give about 0.0100.
                        Model.PowerFrequency.ViolationsLow1 = (countBelow / (_expectedNumberOfRecordsPer10Seconds / 100d)) / 100d;
                        Model.PowerFrequency.ViolationsHigh1 = (countAbove / (_expectedNumberOfRecordsPer10Seconds / 100d)) / 100d;
                        // Quality is capped at 1 when there are more samples than expected.
                        Model.PowerFrequency.DataQuality1 = _powerFrequency.Count() > _expectedNumberOfRecordsPer10Seconds
                                                                             ? 1
                                                                             : ((_powerFrequency.Count() /
                                                                                 (_expectedNumberOfRecordsPer10Seconds /
                                                                                  100d)) / 100d);
                        // A side fails when its violation share plus the missing share exceeds one
                        // half. Example: quality 0.8 and high share 0.35 give 0.55, which fails.
                        // Passed is only ever cleared here, never set true.
                        if ((Model.PowerFrequency.ViolationsHigh1 + (1.0d - Model.PowerFrequency.DataQuality1)) > 0.5 ||
                            (Model.PowerFrequency.ViolationsLow1 + (1.0d - Model.PowerFrequency.DataQuality1)) > 0.5)
                        {
                            Model.PowerFrequency.Result1 = PowerFrequencyTexts.OtherValues;
                            Model.Passed = false;
                        }
                        else
                        {
                            Model.PowerFrequency.Result1 = PowerFrequencyTexts.Ok;
                        }
                        // Export copies are taken for the narrow band only.
                        Model.PowerFrequency.ResultExport1 = Model.PowerFrequency.Result1;
                        Model.PowerFrequency.ViolationsLowExport1 = Model.PowerFrequency.ViolationsLow1;
                        Model.PowerFrequency.ViolationsHighExport1 = Model.PowerFrequency.ViolationsHigh1;

                        // The wide band is asymmetric: 3 below and 2 above nominal.
                        countBelow = _powerFrequency.Count(v => v.Value < (_nominalFrequency - 3.0d));
                        countAbove = _powerFrequency.Count(v => v.Value > (_nominalFrequency + 2.0d));

                        Model.PowerFrequency.ViolationsLow2 = (countBelow / (_expectedNumberOfRecordsPer10Seconds / 100d)) / 100d;
                        Model.PowerFrequency.ViolationsHigh2 = (countAbove / (_expectedNumberOfRecordsPer10Seconds / 100d)) / 100d;
                        Model.PowerFrequency.DataQuality2 = _powerFrequency.Count() > _expectedNumberOfRecordsPer10Seconds
                                                                   ? 1
                                                                   : ((_powerFrequency.Count() /
                                                                       (_expectedNumberOfRecordsPer10Seconds / 100d)) /
                                                                      100d);
                        // The wider band must hold all the time, so any share outside it, or any
                        // missing data, fails the status.
                        if ((Model.PowerFrequency.ViolationsLow2 + (1.0d - Model.PowerFrequency.DataQuality2)) > 0 || (Model.PowerFrequency.ViolationsHigh2 + (1.0d - Model.PowerFrequency.DataQuality2)) > 0)
                        {
                            Model.PowerFrequency.Result2 = PowerFrequencyTexts.OtherValues;
                            Model.Passed = false;
                        }
                        else
                        {
                            Model.PowerFrequency.Result2 = PowerFrequencyTexts.Ok;
                        }

                        if(selection.PowerFrequency)
                        {
                            // factor turns each bin's count into a percent of all samples.
                            // Example: 250 of 1000 samples in one bin give 25.
                            var factor = 100.0d/_powerFrequency.Count();
                            // The int cast truncates each value to 0.1 steps, for example 49.97 to
                            // 49.9, so the bins are grouped by exact key.
                            binnedValues = _powerFrequency.Select(v => ((Int32) (v.Value*10))/10.0d);
                            chartTable =
                                binnedValues.GroupBy(d => d)
                                       .Select(
                                           r =>
                                           new KeyWithThreeValues
                                               {
                                                   Key = r.Key,
                                                   Value1 = factor*r.Count(),
                                                   Value2 = factor * r.Count()
                                               }).ToList();
                            DataTables.Tables.Add(CreateDataTableDistribution(PowerFrequencyTexts.FreqDistr, chartTable, Model.LimitValues.FrequencyVeryHigh, Model.LimitValues.FrequencyHigh, Model.LimitValues.FrequencyLow, Model.LimitValues.FrequencyVeryLow));
                        }
                    }
                    finally
                    {
                        db?.Dispose();
                    }

                    // 100 percent progress is reported only when the calculation succeeds.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                    return true;
                }
                catch (Exception exc)
                {
                    // Kept so that the outer catch can log it if the reporting itself fails.
                    ex = exc;
                    if (eventAggregator != null)
                    {
                        eventAggregator.PublicError(PowerFrequencyTexts.CalcModule, ex);
                    }
                    else
                    {
                        _errorBuilder.Append($"{PowerFrequencyTexts.CalcModule}: {ex}");
                    }
                }
                return false;
            }
            catch (Exception exception)
            {
                ExceptionLogger.Error(exception, this, selection, db, info, data, maxData, values, infoZalvevexFreq, countBelow, countAbove, binnedValues, chartTable, ex);
                throw;
            }
        }
    }
}
