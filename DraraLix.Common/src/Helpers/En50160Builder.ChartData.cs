/*
 * Turns stored measurement series into DataTables for charts, one over time and one as a
 * distribution. GetMeasurementData loads and sorts the samples, CompressList averages them into
 * time buckets, and the timestamp-based CombineLists merges up to three series before
 * CreateDataTableOverTime writes them next to the four limit values. Key/value data goes a
 * parallel way: ConvertList groups each series by key, the key-based CombineLists merges and sorts
 * them, and CreateDataTableDistribution marks where the limits fall. The builder's _source,
 * _startDate, _endDate and separator fields are shared state read by the loading and table
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using Microsoft.VisualBasic;
using System.Windows;

namespace DraraLix.Common.Helpers
{
    public partial class En50160Builder
    {
        /// <summary>
        /// Averages one series into buckets of interval days, hours or minutes, tagging each bucket
        /// with index; null or empty input gives an empty list, and a zero interval throws
        /// DivideByZeroException in the grouping.
        /// </summary>
        private List<TimestampWithThreeValues> CompressList(List<TimestampValuePair> list, int interval, DateInterval dateInterval, int index)
        {
            TimeSpan period;

            if (list == null || list.Count == 0)
                return new List<TimestampWithThreeValues>();
            
            // Takes the first and last entries as the span, so the list must already be sorted
            // ascending, as GetMeasurementData returns it.
            period = list[list.Count - 1].Timestamp - list[0].Timestamp;

            // A daily request over less than two days would give only one or two points, so it
            // falls back to one-hour buckets; a 36-hour span then yields up to 36 points.
            if (dateInterval == DateInterval.Day && period.TotalDays < 2)
            {
                dateInterval = DateInterval.Hour;
                interval = 1;
            }
            
            switch (dateInterval)
            {
                case DateInterval.Day:
                    // Buckets are whole days since 2015-01-01 divided by interval; with interval
                    // 7, days 10 and 13 share bucket 1 and day 14 starts bucket 2. Each bucket's
                    // timestamp is its earliest sample, not the bucket start.
                    return list.GroupBy(k => (int)(
                        k.Timestamp - new DateTime(2015, 1, 1, 0, 0, 0)
                        ).Days / interval)
                        .Select(e => new TimestampWithThreeValues(
                        e.Min(l => l.Timestamp),
                        e.Average(l => l.Value), index
                        )).ToList();
                case DateInterval.Hour:
                    // The cast truncates hours before dividing: with interval 4, 05:30 gives 5.5,
                    // then 5, then 5 / 4 = 1, the same bucket as 04:00 to 07:59.
                    return list.GroupBy(k => (int)(
                        k.Timestamp - new DateTime(2015, 1, 1, 0, 0, 0)
                        ).TotalHours / interval)
                        .Select(e => new TimestampWithThreeValues(
                        e.Min(l => l.Timestamp),
                        e.Average(l => l.Value), index
                        )).ToList();
                case DateInterval.Minute:
                    // Same bucketing as the hourly case, counted in whole minutes.
                    return list.GroupBy(k => (int)(
                        k.Timestamp - new DateTime(2015, 1, 1, 0, 0, 0)
                        ).TotalMinutes / interval)
                        .Select(e => new TimestampWithThreeValues(
                        e.Min(l => l.Timestamp),
                        e.Average(l => l.Value), index
                        )).ToList();
                default:
                    throw new NotSupportedException("Unknown interval.");
            }
        }

        /// <summary>
        /// Compresses three time series with the same interval and merges them into one entry per
        /// timestamp.
        /// </summary>
        private List<TimestampWithThreeValues> CombineLists(
         List<TimestampValuePair> list1, List<TimestampValuePair> list2, List<TimestampValuePair> list3,
         int interval, DateInterval dateInterval)
        {
            List<TimestampWithThreeValues> l1, l2, l3;
            IEnumerable<TimestampWithThreeValues> enumerable;

            // Checked before compressing, so an unsupported interval throws even when all three
            // lists are empty.
            if (!(dateInterval == DateInterval.Day || dateInterval == DateInterval.Hour || 
                dateInterval == DateInterval.Minute))
                throw new NotSupportedException("Unknown interval.");

            // Indexes 1 to 3 tag which series a value came from; each list decides the Day-to-Hour
            // fallback alone, based on its own span.
            l1 = CompressList(list1, interval, dateInterval, 1);
            l2 = CompressList(list2, interval, dateInterval, 2);
            l3 = CompressList(list3, interval, dateInterval, 3);

            enumerable = l1.Concat(l2.Concat(l3));

            // Entries merge only when their bucket timestamps are exactly equal, so the result has
            // distinct timestamps, which the timestamp key of CreateDataTableOverTime needs.
            return enumerable.GroupBy(l => l.Timestamp)
                .Select(BuildMaxTimestampValues).ToList();
        }

        /// <summary>
        /// Groups one series by key, keeping every value of a repeated key as a list rather than
        /// averaging them.
        /// </summary>
        private List<KeyWithThreeValues> ConvertList(List<KeyValuePair<double, double>> list, int index)
        {
            if (list == null || list.Count == 0)
                return new List<KeyWithThreeValues>();
            
            return list.GroupBy(l => l.Key)
                .Select(e => new KeyWithThreeValues(e.Key, 
                    e.Select(f => f.Value).ToList(), index
                    )).ToList();
        }

        /// <summary>
        /// Merges two required key series and an optional third into one entry per key.
        /// </summary>
        private List<KeyWithThreeValues> CombineLists(
         List<KeyValuePair<double, double>> list1, List<KeyValuePair<double, double>> list2, List<KeyValuePair<double, double>> list3)
        {
            // Only l3 starts as an empty list, so the concatenation still works when list3 is null
            // and is skipped.
            List<KeyWithThreeValues> l1, l2, l3 = new List<KeyWithThreeValues>();
            IEnumerable<KeyWithThreeValues> enumerable;

            if (list1 == null)
                throw new ArgumentNullException("list1");
            if (list2 == null)
                throw new ArgumentNullException("list2");

            l1 = ConvertList(list1, 1);
            l2 = ConvertList(list2, 2);

            if (list3 != null)
                l3 = ConvertList(list3, 3);

            enumerable = l1.Concat(l2.Concat(l3));

            // Sorting before grouping matters because GroupBy returns groups in order of first
            // appearance, which makes the result ascend by key.
            return enumerable.OrderBy(d => d.Key).GroupBy(l => l.Key)
                .Select(BuildMaxKeyValues).ToList();
        }

        /// <summary>
        /// Loads one measurement series for the builder's source and date range and returns its
        /// samples sorted by time.
        /// </summary>
        private List<TimestampValuePair> GetMeasurementData(DraraLixDbContext context, MeasurementInfo info)
        {
            List<SeriesInstance> _results;
            List<TimestampValuePair> resultsCopy;

            // The arguments are positional and follow the order of the placeholders, so reordering
            // the array sends values to the wrong parameters.
            _results = context.Database.SqlQuery<SeriesInstance>(
                    "qm.GetSeriesValues @_typeId, @_seriesTypeId, @_sourceIds, @_unitId, @_towerId, @_measurementTypeId, @_measurementNumber,"
                    + "@_startDate, @_endDate",
                    new object[] { (int)info.QuantityType,
                    info.ChannelId,
                    _source.Id,
                    (int)info.QuantityUnit, (int)info.Phase, (int)info.QuantityMeasured, info.ChannelGroupId,
                    _startDate, _endDate}).ToList();

            resultsCopy = _results.SelectMany(GetSeriesValues)
                .Where(IsWithinPeriod).Select(
                p => new TimestampValuePair(p.Timestamp, 
                    Convert.ToDouble(p.Value.Replace(_convSep1, _convSep2)))).ToList();
            // Sorting here gives CompressList its first and last timestamps.
            return resultsCopy.OrderBy(r => r.Timestamp).ToList();
        }

        /// <summary>
        /// Builds a timestamp-keyed table of up to three averaged series, with the four limits
        /// repeated on every row so they plot as flat lines.
        /// </summary>
        private DataTable CreateDataTableOverTime(string tableName,
            List<TimestampWithThreeValues> list, double highhigh, double high, double low, double lowlow)
        {
            DataTable table;
            DataColumn[] PKCols;
            DataRow row, rowR;

            table = new DataTable();
            table.TableName = tableName;
            table.Locale = CultureInfo.CurrentCulture;

            table.Columns.Add("TimestampColumn", typeof(DateTime));
            table.Columns.Add("ActualColumn", typeof(double));
            table.Columns.Add("ActualHighColumn", typeof(double));
            table.Columns.Add("ActualLowColumn", typeof(double));
            table.Columns.Add("95pHighHighColumn", typeof(double));
            table.Columns.Add("95pHighColumn", typeof(double));
            table.Columns.Add("95pLowColumn", typeof(double));
            table.Columns.Add("95pLowLowColumn", typeof(double));

            PKCols = new DataColumn[1];
            PKCols[0] = table.Columns["TimestampColumn"];
            // Rows.Add throws ConstraintException on a repeated timestamp; lists from CombineLists
            // have none.
            table.PrimaryKey = PKCols;

            if (list != null && list.Count > 0)
            {
                foreach (TimestampWithThreeValues v in list)
                {
                    row = table.NewRow();
                    row["TimestampColumn"] = v.Timestamp;
                    row["ActualColumn"] = v.Value1;
                    row["ActualHighColumn"] = v.Value2;
                    row["ActualLowColumn"] = v.Value3;
                    row["95pHighHighColumn"] = highhigh;
                    row["95pHighColumn"] = high;
                    row["95pLowColumn"] = low;
                    row["95pLowLowColumn"] = lowlow;
                    table.Rows.Add(row);
                }
            }
            else
            {
                // With no data, two zero rows at the start and end dates keep the limit lines
                // across the whole period.
                rowR = table.NewRow();
                rowR["TimestampColumn"] = this._startDate;
                rowR["ActualColumn"] = 0;
                rowR["ActualHighColumn"] = 0;
                rowR["ActualLowColumn"] = 0;
                rowR["95pHighHighColumn"] = highhigh;
                rowR["95pHighColumn"] = high;
                rowR["95pLowColumn"] = low;
                rowR["95pLowLowColumn"] = lowlow;
                table.Rows.Add(rowR);

                rowR = table.NewRow();
                rowR["TimestampColumn"] = this._endDate;
                rowR["ActualColumn"] = 0;
                rowR["ActualHighColumn"] = 0;
                rowR["ActualLowColumn"] = 0;
                rowR["95pHighHighColumn"] = highhigh;
                rowR["95pHighColumn"] = high;
                rowR["95pLowColumn"] = low;
                rowR["95pLowLowColumn"] = lowlow;
                table.Rows.Add(rowR);
            }

            return table;
        }

        /// <summary>
        /// Builds a value-keyed distribution table in which each enabled limit is marked by a 100
        /// in its own column.
        /// </summary>
        private DataTable CreateDataTableDistribution(string tableName,
            List<KeyWithThreeValues> list, double veryhigh, double high, double low, double verylow)
        {
            DataTable table;
            DataColumn[] PKCols;
            bool isVeryHighSet, isHighSet, isLowSet, isVeryLowSet;

            DataRow row, rowVH, rowH, rowL, rowVL;

            table = new DataTable();
            table.TableName = tableName;
            table.Locale = CultureInfo.CurrentCulture;

            table.Columns.Add("ValueColumn", typeof(double));
            table.Columns.Add("ActualColumn", typeof(double));
            table.Columns.Add("ActualHighColumn", typeof(double));
            table.Columns.Add("ActualLowColumn", typeof(double));
            table.Columns.Add("95pHighHighColumn", typeof(double));
            table.Columns.Add("95pHighColumn", typeof(double));
            table.Columns.Add("95pLowColumn", typeof(double));
            table.Columns.Add("95pLowLowColumn", typeof(double));

            PKCols = new DataColumn[1];
            PKCols[0] = table.Columns["ValueColumn"];
            table.PrimaryKey = PKCols;

            // These flags record whether a data row already carries a limit's marker, so no extra
            // row is added for it later.
            isVeryHighSet = isHighSet = isLowSet = isVeryLowSet = false;

            if (list != null && list.Count > 0)
            {
                foreach (KeyWithThreeValues l in list)
                {
                    row = table.NewRow();
                    row["ValueColumn"] = l.Key;
                    row["ActualColumn"] = l.Value1;
                    row["ActualHighColumn"] = l.Value2;
                    row["ActualLowColumn"] = l.Value3;

                    // A limit of zero or less is turned off. A key within 0.001 counts as a match:
                    // with high at 230, key 230.0004 gets 100 in the high column. Unmatched limit
                    // cells stay DBNull.
                    if (veryhigh > 0)
                        if (Math.Abs(l.Key - veryhigh) < 0.001)
                        {
                            row["95pHighHighColumn"] = 100;
                            isVeryHighSet = true;
                        }

                    if (high > 0)
                        if (Math.Abs(l.Key - high) < 0.001)
                        {
                            row["95pHighColumn"] = 100;
                            isHighSet = true;
                        }

                    if (low > 0)
                        if (Math.Abs(l.Key - low) < 0.001)
                        {
                            row["95pLowColumn"] = 100;
                            isLowSet = true;
                        }

                    if (verylow > 0)
                        if (Math.Abs(l.Key - verylow) < 0.001)
                        {
                            row["95pLowLowColumn"] = 100;
                            isVeryLowSet = true;
                        }

                    table.Rows.Add(row);
                }
            }

            // With no data row near a limit, its own row is added at the limit value, with 100 in
            // its column and zeros elsewhere. These rows come after the data rows, so the table is
            // not in key order.
            if (veryhigh > 0 && !isVeryHighSet)
            {
                rowVH = table.NewRow();
                rowVH["ValueColumn"] = veryhigh;
                rowVH["ActualColumn"] = 0;
                rowVH["ActualHighColumn"] = 0;
                rowVH["ActualLowColumn"] = 0;
                rowVH["95pHighHighColumn"] = 100;
                rowVH["95pHighColumn"] = 0;
                rowVH["95pLowColumn"] = 0;
                rowVH["95pLowLowColumn"] = 0;
                table.Rows.Add(rowVH);
            }

            if (high > 0 && !isHighSet)
            {
                rowH = table.NewRow();
                rowH["ValueColumn"] = high;
                rowH["ActualColumn"] = 0;
                rowH["ActualHighColumn"] = 0;
                rowH["ActualLowColumn"] = 0;
                rowH["95pHighHighColumn"] = 0;
                rowH["95pHighColumn"] = 100;
                rowH["95pLowColumn"] = 0;
                rowH["95pLowLowColumn"] = 0;
                table.Rows.Add(rowH);
            }

            if (low > 0 && !isLowSet)
            {
                rowL = table.NewRow();
                rowL["ValueColumn"] = low;
                rowL["ActualColumn"] = 0;
                rowL["ActualHighColumn"] = 0;
                rowL["ActualLowColumn"] = 0;
                rowL["95pHighHighColumn"] = 0;
                rowL["95pHighColumn"] = 0;
                rowL["95pLowColumn"] = 100;
                rowL["95pLowLowColumn"] = 0;
                table.Rows.Add(rowL);
            }

            if (verylow > 0 && !isVeryLowSet)
            {
                rowVL = table.NewRow();
                rowVL["ValueColumn"] = verylow;
                rowVL["ActualColumn"] = 0;
                rowVL["ActualHighColumn"] = 0;
                rowVL["ActualLowColumn"] = 0;
                rowVL["95pHighHighColumn"] = 0;
                rowVL["95pHighColumn"] = 0;
                rowVL["95pLowColumn"] = 0;
                rowVL["95pLowLowColumn"] = 100;
                table.Rows.Add(rowVL);
            }

            return table;
        }

    }
}
