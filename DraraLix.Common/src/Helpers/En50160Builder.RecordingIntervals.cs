/*
 * Fills the recording-interval counters of Model from logged series of the current source. One
 * database context and one RelativeTimeCalculator are shared across five reads: a single
 * MeasurementInfo filter is changed between reads, GetMeasurementData loads the matching series
 * into calculator.data, and a different calculator projection is summed over up to 100 records
 * after the first. Each sum is rounded and stored in a RecordingIntervals counter, with a fixed
 * fallback when the series is empty. Progress is reported at 0, 50 and 100, and any exception is
 * routed to the event aggregator or the error builder and makes the method return false.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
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
        /// Returns true once all five counters are written, and false after any exception; counters
        /// written before the exception keep their values.
        /// </summary>
        private bool BuildRecordingIntervals()
        {
            //RecordingIntervals
            try
            {
                // Reported before the context is opened, so listeners see 0 even if creating the
                // context throws.
                OnTaskProgressChanged(new ProgressChangedEventArgs(0, null));
                // Every GetMeasurementData call below uses this one context, and it is disposed
                // before progress 100 is reported.
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    // This one calculator carries each series in its data field; each block
                    // overwrites data before projecting it.
                    RelativeTimeCalculator calculator = new RelativeTimeCalculator();

                    // The totals are fixed at 10 whatever the queries return.
                    Model.RecordingIntervals.Cnt1Total = 10;
                    Model.RecordingIntervals.Cnt2Total = 10;
                    Model.RecordingIntervals.Cnt3Total = 10;

                    // This filter object is reused by every later read, which changes only Phase,
                    // QuantityMeasured, QuantityUnit and QuantityCharacteristic; SourceId,
                    // ChannelId, QuantityType and ValueType stay as set here for all five reads.
                    MeasurementInfo measurementInfo = new MeasurementInfo
                    {
                        SourceId = _source.Id,
                        ChannelId = 0,
                        Phase = Phase.LN_AVE,
                        QuantityType = QuantityType.ValueLog,
                        QuantityMeasured = QuantityMeasured.Voltage,
                        QuantityUnit = QuantityUnit.Volts,
                        QuantityCharacteristic = QuantityCharacteristic.RMS,
                        ValueType = SeriesValueType.RMS
                    };
                    calculator.data = GetMeasurementData(context, measurementInfo);

                    #region Cnt1_1

                    // Count() enumerates the series only to test for emptiness. A series of
                    // exactly one record passes this test, but Skip(1) leaves nothing, so the sum
                    // is 0 and Cnt1_1 becomes 0 rather than the fallback 10. With 250 records,
                    // records 2 to 101 are projected and summed.
                    if (calculator.data.Count() > 0)
                    {
                        //skip first

                        double preparedData =
                       calculator.data.Skip(1).Take(100)
                            .Select(calculator.ElapsedSecondsToRecord)
                            .Sum();
                        // The sum is rounded to one decimal place, so 12.36 is stored as 12.4.
                        Model.RecordingIntervals.Cnt1_1 = Math.Round(preparedData, 1);
                    }
                    else
                    {
                        Model.RecordingIntervals.Cnt1_1 = 10;
                    }

                    #endregion

                    #region Cnt1_2

                    // Only the unit differs from the first read: Seconds instead of Volts, with
                    // Phase still LN_AVE; the other two assignments restate values already set.
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Seconds;
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.RMS;

                    calculator.data = GetMeasurementData(context, measurementInfo);
                    if (calculator.data.Count() > 0)
                    {
                        // Uses the same skip-one, take-100 window as above, projected through
                        // ElapsedSecondsToSample.
                        double preparedData =
                        calculator.data.Skip(1).Take(100)
                            .Select(calculator.ElapsedSecondsToSample)
                            .Sum();
                        Model.RecordingIntervals.Cnt1_2 = Math.Round(preparedData, 1);
                    }
                    else
                    {
                        Model.RecordingIntervals.Cnt1_2 = 10;
                    }

                    #endregion
                    
                    #region Cnt1_3
                    // From here on the Phase depends on the connection type and stays set for the
                    // later series. Cnt1_2 above still reads with Phase.LN_AVE because it runs
                    // before this change.
                    measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents
                       ? Phase.LN_AVE
                       : Phase.LL_AVE;
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Seconds;
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.RMS;

                    calculator.data = GetMeasurementData(context, measurementInfo);

                    if (calculator.data.Count() > 0)
                    {
                        double preparedData =
                        calculator.data.Skip(1).Take(100)
                            .Select(calculator.ElapsedSecondsToEntry)
                            .Sum();
                        Model.RecordingIntervals.Cnt1_3 = Math.Round(preparedData, 1);
                        // PieChart2_3 copies RelationHz only when this series has data; otherwise
                        // it gets 10 along with Cnt1_3.
                        Model.RecordingIntervals.PieChart2_3 = Model.RecordingIntervals.RelationHz;
                    }
                    else
                    {
                        Model.RecordingIntervals.Cnt1_3 = 10;
                        Model.RecordingIntervals.PieChart2_3 = 10;
                    }

                    #endregion

                    // This is the midpoint, reported after the three Cnt1 counters are set.
                    OnTaskProgressChanged(new ProgressChangedEventArgs(50, null));

                    #region Cnt2_2(dip)
                    // This repeats the Phase choice made before Cnt1_3. The unit goes back to
                    // Volts, so with a wye connection this filter matches the first read's filter.
                    measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents
                      ? Phase.LN_AVE
                      : Phase.LL_AVE;
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Volts;
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.RMS;
                    calculator.data = GetMeasurementData(context, measurementInfo);

                    if (calculator.data.Count() > 0)
                    {
                        double preparedData =
                          calculator.data.Skip(1).Take(100)
                            .Select(calculator.ElapsedSecondsToPoint)
                            .Sum();
                        Model.RecordingIntervals.Cnt2_2 = Math.Round(preparedData, 1);
                    }
                    else
                    {
                        Model.RecordingIntervals.Cnt2_2 = 10;
                    }
                    #endregion

                    #region Cnt2_3(Swell)
                    // The filter is the same as for the Cnt2_2 read, so the same series is loaded
                    // again; only the projection, ElapsedSecondsToValue, differs.
                    measurementInfo.Phase = _physicalConnection == SettingPhysicalConnection.WyeThreeVoltagesThreeCurrents
                      ? Phase.LN_AVE
                      : Phase.LL_AVE;
                    measurementInfo.QuantityMeasured = QuantityMeasured.Voltage;
                    measurementInfo.QuantityUnit = QuantityUnit.Volts;
                    measurementInfo.QuantityCharacteristic = QuantityCharacteristic.RMS;
                    calculator.data = GetMeasurementData(context, measurementInfo);

                    if (calculator.data.Count() > 0)
                    {
                        double preparedData =
                          calculator.data.Skip(1).Take(100)
                            .Select(calculator.ElapsedSecondsToValue)
                            .Sum();
                        Model.RecordingIntervals.Cnt2_3 = Math.Round(preparedData, 1);
                    }
                    else
                    {
                        // The empty-series fallback here is 120, unlike the 10 used by the other
                        // counters.
                        Model.RecordingIntervals.Cnt2_3 = 120;
                    }
                    #endregion
                }
                // Reached only when nothing threw; the failure path below reports no further
                // progress.
                OnTaskProgressChanged(new ProgressChangedEventArgs(100, null));
                return true;
            }
            catch (Exception ex)
            {
                // Errors are published through the aggregator when one exists; otherwise they are
                // added as text to _errorBuilder, prefixed with the method name.
                if (eventAggregator != null)
                {
                    eventAggregator.PublicError(MethodBase.GetCurrentMethod().Name, ex);
                }
                else
                {
                    _errorBuilder.Append(
                   MethodBase.GetCurrentMethod().Name + ". " + ex.Message);
                }
                // Values already written to Model.RecordingIntervals stay in place.
                return false;
            }
        }
    }
}
