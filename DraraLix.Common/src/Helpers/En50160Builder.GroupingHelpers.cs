/*
 * Helper objects carry parameters in public fields (factor, interval, index, Builder) and expose
 * instance methods shaped as delegates for LINQ grouping and projection. Count projections turn
 * each group of values into its key plus its element count scaled by factor. Interval indexers
 * bucket timestamps by whole days, hours, minutes or seconds elapsed since the builder's
 * _startDate, and the aggregators turn each bucket back into one row whose average lands in the
 * slot chosen by index. Callers must set the fields before the methods run, and every method logs
 * failures through ExceptionLogger.Error and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Markers;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        internal sealed partial class ClassShareCalculator
        {
            /// <summary>
            /// Maps a group of equal values to its key and its size times factor; with factor 0.5,
            /// a group of 4 readings keyed 230 yields (230, 2).
            /// </summary>
            public KeyValuePair<double, double> ProjectGroupCount(IGrouping<double, double> dl)
            {
                try
                {
                    return new KeyValuePair<double, double>(dl.Key, dl.Count() * factor);
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, dl);
                    // A bare throw rethrows the same exception with its stack trace intact after
                    // logging.
                    throw;
                }
            }

            /// <summary>
            /// Same computation as ProjectGroupCount, kept as a separate delegate target.
            /// </summary>
            public KeyValuePair<double, double> ProjectGroupCountB(IGrouping<double, double> dl)
            {
                try
                {
                    return new KeyValuePair<double, double>(dl.Key, dl.Count() * factor);
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, dl);
                    throw;
                }
            }

            /// <summary>
            /// Same computation as ProjectGroupCount, kept as a separate delegate target.
            /// </summary>
            public KeyValuePair<double, double> ProjectGroupCountC(IGrouping<double, double> dl)
            {
                try
                {
                    return new KeyValuePair<double, double>(dl.Key, dl.Count() * factor);
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, dl);
                    throw;
                }
            }
        }

        internal sealed class KeyWithThreeValuesBuilder
        {
            /// <summary>
            /// Scales each group's count; it must be set before BuildKeyWithThreeValues runs, since
            /// an unset double is 0 and every Value1 would come out 0.
            /// </summary>
            public double factor;

            /// <summary>
            /// Fills only Key and Value1 from the group; Value2 and Value3 are not set here.
            /// </summary>
            public KeyWithThreeValues BuildKeyWithThreeValues(IGrouping<double, double> dl)
            {
                // Declared outside the try so the catch can hand the logger the object as built so
                // far.
                KeyWithThreeValues result = default(KeyWithThreeValues);
                try
                {
                    result = new KeyWithThreeValues();
                    result.Key = dl.Key;
                    result.Value1 = dl.Count() * factor;
                    return result;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, dl, result);
                    throw;
                }
            }
        }

        internal sealed class FactorContext
        {
            public double factor;

            /// <summary>
            /// Turns an observation into a row keyed by its duration in seconds, carrying one
            /// scaled voltage.
            /// </summary>
            public KeyWithThreeValues MapObservation(Observation o)
            {
                try
                {
                    var timeSpan = o.Duration;
                    double offset = timeSpan.TotalSeconds;

                    double val;
                    // Imbalance and harmonic distortion observations report the maximum voltage;
                    // every other category reports the minimum.
                    if (o.DisturbanceCategory == DisturbanceCategory.Imbalance || o.DisturbanceCategory == DisturbanceCategory.WaveDistortionHarmonic)
                    {
                        val = o.VoltageMax * factor;
                    }
                    else
                    {
                        val = o.VoltageMin * factor;
                    }
                    return new KeyWithThreeValues(offset, val, 0, 0);
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, o);
                    throw;
                }
            }
        }

        internal sealed class HourCompressor
        {
            public En50160Builder Builder;
            public int interval;

            /// <summary>
            /// Returns a 1-based bucket number of whole hours since the start date; the cast
            /// applies to TotalHours before the integer division, so 7.9 hours with interval 3
            /// gives 7 / 3 + 1 = 3.
            /// </summary>
            public int IndexTimestamp(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    // Integer division truncates toward zero, so a timestamp 2.5 hours before the
                    // start gives -2 / 3 + 1 = 1 and shares bucket 1 with the first interval; an
                    // interval of 0 throws DivideByZeroException.
                    return (int)timeSpan.TotalHours / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }
        }

        internal sealed class IntervalIndexerB
        {
            public En50160Builder Builder;
            public int interval;

            /// <summary>
            /// Same bucketing as IndexTimestamp, in whole minutes.
            /// </summary>
            public int IndexTimestampB(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    return (int)timeSpan.TotalMinutes / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }
        }

        internal sealed class IntervalIndexerC
        {
            public En50160Builder Builder;
            public int interval;

            /// <summary>
            /// Same bucketing as IndexTimestamp, in whole seconds.
            /// </summary>
            public int IndexTimestampC(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    return (int)timeSpan.TotalSeconds / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }
        }

        internal sealed class CompressionContext
        {
            public En50160Builder Builder;
            public int interval;
            /// <summary>
            /// Selects which of the three value slots receives the group average: 1, 2 or 3; any
            /// other number leaves all three at 0.
            /// </summary>
            public int index;

            /// <summary>
            /// Static, so its error log carries the pair alone without an owning instance.
            /// </summary>
            private static double SelectValue(TimestampValuePair c)
            {
                try
                {
                    return c.Value;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, c);
                    throw;
                }
            }

            private void FillValues(TimestampWithThreeValues result, IGrouping<int, TimestampValuePair> cl)
            {
                // Groups from GroupBy always contain at least one element, so Average does not hit
                // an empty sequence here.
                result.Value1 = index == 1 ? cl.Average(c => SelectValue(c)) : 0d;
                result.Value2 = index == 2 ? cl.Average(c => SelectValue(c)) : 0d;
                result.Value3 = index == 3 ? cl.Average(c => SelectValue(c)) : 0d;
            }

            /// <summary>
            /// Day-granularity counterpart of the indexers above; its results are meant to be
            /// grouped and fed to AggregateTimestampGroup with the same interval.
            /// </summary>
            public int ComputeIntervalIndex(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    return (int)timeSpan.TotalDays / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }

            public TimestampWithThreeValues AggregateTimestampGroup(IGrouping<int, TimestampValuePair> cl)
            {
                TimestampWithThreeValues result = default(TimestampWithThreeValues);
                try
                {
                    result = new TimestampWithThreeValues();
                    // Key times interval points at the end of the bucket: key 3 with interval 3
                    // covers days 6 to 8 and is stamped start plus 9 days.
                    result.Timestamp = Builder._startDate.AddDays(cl.Key * interval);
                    FillValues(result, cl);
                    return result;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, cl, result);
                    throw;
                }
            }

            /// <summary>
            /// Hour-granularity index, paired with AggregateTimestampGroupB.
            /// </summary>
            public int ComputeIntervalIndexB(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    return (int)timeSpan.TotalHours / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }

            public TimestampWithThreeValues AggregateTimestampGroupB(IGrouping<int, TimestampValuePair> cl)
            {
                TimestampWithThreeValues result = default(TimestampWithThreeValues);
                try
                {
                    result = new TimestampWithThreeValues();
                    // Must use the same unit as ComputeIntervalIndexB, or the stamped time drifts
                    // from the bucket it describes.
                    result.Timestamp = Builder._startDate.AddHours(cl.Key * interval);
                    FillValues(result, cl);
                    return result;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, cl, result);
                    throw;
                }
            }

            /// <summary>
            /// Minute-granularity index, paired with AggregateTimestampGroupC.
            /// </summary>
            public int ComputeIntervalIndexC(TimestampValuePair l)
            {
                try
                {
                    var timeSpan = l.Timestamp - Builder._startDate;
                    return (int)timeSpan.TotalMinutes / interval + 1;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, l);
                    throw;
                }
            }

            public TimestampWithThreeValues AggregateTimestampGroupC(IGrouping<int, TimestampValuePair> cl)
            {
                TimestampWithThreeValues result = default(TimestampWithThreeValues);
                try
                {
                    result = new TimestampWithThreeValues();
                    // Key 2 with interval 15 is stamped start plus 30 minutes, the end of the 15
                    // to 29 minute bucket.
                    result.Timestamp = Builder._startDate.AddMinutes(cl.Key * interval);
                    FillValues(result, cl);
                    return result;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, cl, result);
                    throw;
                }
            }
        }

        internal sealed class ConversionContext
        {
            /// <summary>
            /// Chooses the slot for the average the same way as CompressionContext.index.
            /// </summary>
            public int index;

            private static double SelectValue(KeyValuePair<double, double> c)
            {
                try
                {
                    return c.Value;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, c);
                    throw;
                }
            }

            /// <summary>
            /// Collapses pairs sharing a key into one row holding the mean of their values in the
            /// selected slot; pairs (5, 2) and (5, 4) with index 2 give Key 5, Value2 3, Value1 and
            /// Value3 0.
            /// </summary>
            public KeyWithThreeValues AggregateKeyValueGroup(IGrouping<double, KeyValuePair<double, double>> cl)
            {
                KeyWithThreeValues result = default(KeyWithThreeValues);
                try
                {
                    result = new KeyWithThreeValues();
                    result.Key = cl.Key;
                    // Only the slot matching index receives the average, so each pass fills one
                    // column of a three-column series.
                    result.Value1 = index == 1 ? cl.Average(c => SelectValue(c)) : 0d;
                    result.Value2 = index == 2 ? cl.Average(c => SelectValue(c)) : 0d;
                    result.Value3 = index == 3 ? cl.Average(c => SelectValue(c)) : 0d;
                    return result;
                }
                catch (Exception exc)
                {
                    ExceptionLogger.Error(exc, this, cl, result);
                    throw;
                }
            }
        }
    }
}
