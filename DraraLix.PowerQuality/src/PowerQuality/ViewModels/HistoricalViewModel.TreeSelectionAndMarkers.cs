/*
 * Builds chart series from recorded channel values for the checked items of the measurement tree,
 * keeps tree check states consistent between parents and children, and opens dialogs that add
 * limit lines and comments to the charts. GetNormalDeviceGraphData gets the checked leaf items
 * from GetSelectedTreeItems, reads each channel's values for StartDateTime to EndDateTime from the
 * database, pads long gaps and turns the values into GraphValue points. SetLimit and AddComment
 * turn a numeric command parameter into a chart index and publish a message through the event
 * aggregator. SetLimit_Callback then writes the dialog result into GraphSeries and raises a change
 * notification for SeriesData.
 */
using System;
using DraraLix.Common.Helpers;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Regions;
using Quartz;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.Licensing;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// Returns null when no checked item yields any points, so callers must treat null as
        /// "nothing to draw". An exception is logged and stops the loop, and any series built
        /// before it are still returned.
        /// </summary>
        private ObservableCollection<SeriesData> GetNormalDeviceGraphData(int sourceId)
        {
            ObservableCollection<SeriesData> seriesData = null;

            try
            {
                // With no id this gives only checked leaf items, so checking a parent contributes
                // through its leaves.
                var treeItems = GetSelectedTreeItems();

                foreach (var treeItem in treeItems)
                {
                    var info = treeItem.MeasurementInfo;

                    if (info != null && info.SourceId == sourceId)
                    {
                        // A new context is opened for each matching tree item and disposed once
                        // that item's series is built.
                        using (var db = new DraraLixDbContext())
                        {
                            // The channel must match both the source and the channel id, because
                            // channel ids are looked up per source.
                            var channel = db.Channels.FirstOrDefault(c => c.SourceId == sourceId && c.Id == info.ChannelId);

                            if (channel != null)
                            {
                                // Don't display raw data
                                if (channel.DataType != ModbusDataTypes.Char &&
                                    channel.DataType != ModbusDataTypes.SingleBit1 &&
                                    channel.DataType != ModbusDataTypes.DateTime && 
                                    channel.DataType != ModbusDataTypes.Bit)
                                {
                                    // Both ends of the time range are inclusive. The ordering by
                                    // timestamp is required, because the gap check below compares
                                    // each sample only with the one before it.
                                    var recordedValues = db.RecordedValues.Where(r => r.Timestamp >= StartDateTime &&
                                                                                      r.Timestamp <= EndDateTime &&
                                                                                      r.SourceId == sourceId &&
                                                                                      r.ChannelId == info.ChannelId)
                                                                          .OrderBy(r => r.Timestamp)
                                                                          .ToList();

                                    var newList = new List<RecordedValue>();
                                    RecordedValue last = null;

                                    foreach (var value in recordedValues)
                                    {
                                        if (last != null)
                                        {
                                            var totalSeconds = value.Timestamp - last.Timestamp;
                                            var totalSecondsFromLast = totalSeconds.TotalSeconds;

                                            // A gap counts as a break when it is longer than three
                                            // channel intervals, treated as seconds by AddSeconds
                                            // below. For example, with Interval 10 the threshold
                                            // is 30, so samples at 0 s and 50 s get an extra point
                                            // at 29 s.
                                            var refreshRateInSeconds = channel.Interval * 3;

                                            if (totalSecondsFromLast > refreshRateInSeconds)
                                            {
                                                // The extra point repeats the previous value and is
                                                // marked not significant. The line then stays flat
                                                // until just before the threshold and jumps to the
                                                // new value at the real sample, instead of sloping
                                                // across the whole gap.
                                                var recordedValue = new RecordedValue
                                                {
                                                    Timestamp = last.Timestamp.AddSeconds(refreshRateInSeconds - 1),
                                                    SourceId = last.SourceId,
                                                    SourceTag = last.SourceTag,
                                                    ChannelId = last.ChannelId,
                                                    ChannelTag = last.ChannelTag,
                                                    Value = last.Value,
                                                    ValueString = last.ValueString,
                                                    MeasurementTypeId = last.MeasurementTypeId,
                                                    Unit = last.Unit,
                                                    DeltaValue = last.DeltaValue,
                                                    Significant = false
                                                };

                                                newList.Add(recordedValue);
                                            }
                                        }

                                        // Every real sample is kept, after any padding point for
                                        // the gap before it.
                                        newList.Add(value);

                                        last = value;
                                    }

                                    // An empty or null Value becomes a null point, which leaves a
                                    // hole in the series. Other strings are parsed with the
                                    // invariant culture, so "1.5" is read with a dot whatever the
                                    // user's locale. A non-numeric string throws and ends the
                                    // whole method through the catch below.
                                    var graphValues = newList.Select(value => new GraphValue
                                    {
                                        Timestamp = value.Timestamp,
                                        Value = string.IsNullOrEmpty(value.Value) ? (double?)null : Convert.ToDouble(value.Value, CultureInfo.InvariantCulture)
                                    }).ToList();

                                    // A channel with no values in the range adds no series rather
                                    // than an empty one.
                                    if (graphValues.Count > 0)
                                    {
                                        var data = new SeriesData();
                                        data.ChannelName = treeItem.Text;
                                        data.ChannelId = info.ChannelId;
                                        data.Unit = channel.UnitStr;
                                        data.Data = new ObservableCollection<GraphValue>(graphValues);

                                        // The collection is created only when the first series
                                        // exists, which keeps the null result for "no data".
                                        if (seriesData == null)
                                        {
                                            seriesData = new ObservableCollection<SeriesData>();
                                        }

                                        seriesData.Add(data);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
            }

            return seriesData;
        }

        /// <summary>
        /// Sets every node, parents included, to false rather than null, so no indeterminate state
        /// is left behind.
        /// </summary>
        private void UnselectTreeItems()
        {
            List<TreeItem> items = null;

            try
            {
                items = TreeItems.Flatten(t => t.Children).ToList();

                foreach (var c in items)
                {
                    c.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
            }
        }

        /// <summary>
        /// Without an id, this returns leaves whose IsChecked is exactly true, so unchecked and
        /// indeterminate nodes are excluded. With an id, it returns every node whose measurement
        /// channel matches, whether it is checked or not. Returns null if the search throws.
        /// </summary>
        private List<TreeItem> GetSelectedTreeItems(int? id = null)
        {
            List<TreeItem> results = null;

            try
            {
                if (id == null)
                {
                    results = TreeItems.Flatten(t => t.Children)
                                       .Where(c => c.IsChecked.HasValue && c.IsChecked.Value && c.Children.Count == 0).ToList();
                }
                else
                {
                    results = TreeItems.Flatten(t => t.Children).Where(c => c.MeasurementInfo != null && c.MeasurementInfo.ChannelId == id).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
            }

            return results;
        }

        /// <summary>
        /// Children are updated first so that the parent's state is worked out from the new child
        /// states. Only the direct parent is recomputed here; higher ancestors are not visited.
        /// </summary>
        private void TreeItemCheckChanged(TreeItem treeItem)
        {
            if (treeItem == null)
            {
                return;
            }

            TreeItemCheckChildren(treeItem);

            TreeItemCheckParent(treeItem.Parent);
        }

        /// <summary>
        /// All children true gives true, and all children false or null gives false. Any mix that
        /// includes a true gives null, which is the indeterminate state. For example, [true, false]
        /// gives null and [null, false] gives false. A node with no children satisfies the first
        /// test and becomes true.
        /// </summary>
        private void TreeItemCheckParent(TreeItem treeItem)
        {
            if (treeItem != null)
            {
                if (treeItem.Children.All(i => i.IsChecked.HasValue && i.IsChecked.Value))
                {
                    treeItem.IsChecked = true;
                }
                else if (treeItem.Children.All(i => (!i.IsChecked.HasValue) || (i.IsChecked.HasValue && (!i.IsChecked.Value))))
                {
                    treeItem.IsChecked = false;
                }
                else
                {
                    treeItem.IsChecked = null;
                }
            }
        }

        /// <summary>
        /// Copies the item's IsChecked, including null, to every descendant depth-first. The item
        /// itself must not be null; only its Children collection is checked for null.
        /// </summary>
        private void TreeItemCheckChildren(TreeItem treeItem)
        {
            TreeItem childItem = null;

            if (treeItem.Children != null && treeItem.Children.Count > 0)
            {
                foreach (var item in treeItem.Children)
                {
                    childItem = item;
                    childItem.IsChecked = treeItem.IsChecked;

                    if (childItem.Children != null && childItem.Children.Count > 0)
                    {
                        TreeItemCheckChildren(childItem);
                    }
                }
            }
        }

        /// <summary>
        /// Ignores its parameter and only reports that the function is not licensed.
        /// </summary>
        private void AddMarker(int? obj)
        {
            MessageSender.SendErrorMessage(_ag, ModuleStrings.messageTitleError, Strings.NoLicenseForFunctionMessage);
        }

        /// <summary>
        /// The parameter encodes two digits: the tens digit picks chart 1 to 3, stored as index 0
        /// to 2, and the units digit picks limit 1 or 2. For example, 22 selects chart index 1 and
        /// limit 2. Any other value selects chart 0 and uses the value itself as the limit index.
        /// </summary>
        private void SetLimit(int? obj)
        {
            ShowSetLimitMessage mesg = null;
            int chartIndex = 0;
            ValueOverlay valueOverlay = null;
            IEnumerable<Axis> axes = null;

            if (obj == null)
            {
                return;
            }

            chartIndex = 0;
            int limitIndex = 1;

            int val = (int)obj;

            if (obj != null)
            {
                switch (val)
                {
                    case 11:
                        chartIndex = 0;
                        limitIndex = 1;
                        break;
                    case 12:
                        chartIndex = 0;
                        limitIndex = 2;
                        break;
                    case 21:
                        chartIndex = 1;
                        limitIndex = 1;
                        break;
                    case 22:
                        chartIndex = 1;
                        limitIndex = 2;
                        break;
                    case 31:
                        chartIndex = 2;
                        limitIndex = 1;
                        break;
                    case 32:
                        chartIndex = 2;
                        limitIndex = 2;
                        break;
                    default:
                        chartIndex = 0;
                        limitIndex = (int)obj;
                        break;
                }
            }

            // Existing limit lines are found by a Tag equal to the limit index. The cast means
            // every tagged element in that chart's series must carry an int Tag.
            valueOverlay = GraphSeries[chartIndex].FirstOrDefault(c => c.Tag != null && ((int)c.Tag) == limitIndex) as ValueOverlay;

            var axisCollection = GraphAxes[chartIndex];

            // The dialog is offered every tagged X or Y axis of the chosen chart.
            axes = axisCollection.Where(a => (a.IsXAxis || a.IsYAxis) && a.Tag != null);

            // For an existing line the dialog is pre-filled with its axis, colour and value. The
            // casts require the axis to be a NumericYAxis and the brush a SolidColorBrush.
            if (valueOverlay != null)
            {
                var yAxis = (NumericYAxis)valueOverlay.Axis;
                var brush = (SolidColorBrush)valueOverlay.Brush;
                double value = valueOverlay.Value;

                mesg = new ShowSetLimitMessage(Strings.Limit + limitIndex, axes, yAxis, brush.Color, value, chartIndex, SetLimit_Callback) { Id = limitIndex };
            }
            else
            {
                // For a new line, no axis and a value of 0 are passed. Limit 1 defaults to red and
                // every other limit to green.
                mesg = new ShowSetLimitMessage(Strings.Limit + limitIndex, axes, null, limitIndex == 1 ? Colors.Red : Colors.Green, 0, chartIndex, SetLimit_Callback) { Id = limitIndex };
            }

            // The dialog's result comes back through SetLimit_Callback, which carries the same Id
            // and chart index.
            _ag.GetEvent<ShowSetLimitEvent>().Publish(mesg);
        }

        /// <summary>
        /// A limit below 0.0001, including zero and negative values, removes the matching line if
        /// one exists. Any other value updates that line in place or creates it. The Tag is set to
        /// the message Id so that a later SetLimit finds the same line.
        /// </summary>
        private void SetLimit_Callback(ShowSetLimitMessage mesg)
        {
            ValueOverlay valueOverlay = null;
            bool isExistingValueOverlay = false;

            if (mesg != null)
            {
                try
                {
                    var valueOverlays = GraphSeries[mesg.SerieIndex];
                    valueOverlay = valueOverlays.FirstOrDefault(c => c.Tag != null && ((int)c.Tag) == mesg.Id) as ValueOverlay;
                    isExistingValueOverlay = true;

                    // For example, entering 0 in the dialog deletes the limit line instead of
                    // drawing it at zero.
                    if (mesg.LimitValue < 0.0001)
                    {
                        if (valueOverlay != null)
                        {
                            GraphSeries[mesg.SerieIndex].Remove(valueOverlay);
                        }
                        return;
                    }

                    if (valueOverlay == null)
                    {
                        valueOverlay = new ValueOverlay();
                        isExistingValueOverlay = false;
                    }

                    valueOverlay.Name = Strings.Limit + @" " + mesg.Title;
                    valueOverlay.Tag = mesg.Id;
                    valueOverlay.Value = mesg.LimitValue;
                    valueOverlay.Brush = new SolidColorBrush(mesg.Color);
                    valueOverlay.Thickness = 2;
                    // Dashes of 3 units on and 1 unit off, scaled by the thickness, give the line
                    // a dashed look and the 0.5 opacity keeps the data behind it visible.
                    valueOverlay.StrokeDashArray = new DoubleCollection { 3, 1 };
                    valueOverlay.StrokeDashCap = PenLineCap.Flat;
                    valueOverlay.Opacity = 0.5;

                    // Only a newly created overlay is added. An existing one has already been
                    // changed inside the collection.
                    if (!isExistingValueOverlay)
                    {
                        GraphSeries[mesg.SerieIndex].Add(valueOverlay);
                    }
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(_ag, ModuleStrings.messageTitleError, ex);
                }
                finally
                {
                    // Runs even after the early return for removal or after an exception, so the
                    // view always refreshes SeriesData.
                    OnPropertyChanged(() => SeriesData);
                }
            }
        }

        /// <summary>
        /// Uses the same two-digit code as SetLimit, but only the tens digit matters here. Codes
        /// outside the known set fall back to chart 0.
        /// </summary>
        private void AddComment(int? obj)
        {
            ShowAddCommentMessage mesg = null;
            int chartIndex = 0;
            IEnumerable<Axis> axes = null;

            if (obj == null)
            {
                return;
            }

            chartIndex = 0;

            int val = (int)obj;

            if (obj != null)
            {
                switch (val)
                {
                    case 11:
                        chartIndex = 0;
                        break;
                    case 12:
                        chartIndex = 0;
                        break;
                    case 21:
                        chartIndex = 1;
                        break;
                    case 22:
                        chartIndex = 1;
                        break;
                    case 31:
                        chartIndex = 2;
                        break;
                    case 32:
                        chartIndex = 2;
                        break;
                    default:
                        chartIndex = 0;
                        break;
                }
            }

            var axisCollection = GraphAxes[chartIndex];
            // Only X axes are offered. The initial time is the earliest timestamp in that chart's
            // series, so SeriesData must already hold an entry for the chosen chart index.
            axes = axisCollection.Where(a => a.IsXAxis);

            mesg = new ShowAddCommentMessage(axes, null, 0, GraphHelper.GetMinimumDateTime(SeriesData[chartIndex]), chartIndex, Strings.Comment, "", AddComment_Callback);

            // The dialog's result is handled by AddComment_Callback.
            _ag.GetEvent<ShowAddCommentEvent>().Publish(mesg);
        }
    }
}
