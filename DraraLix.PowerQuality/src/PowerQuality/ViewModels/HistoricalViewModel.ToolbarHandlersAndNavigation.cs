/*
 * Handles the toolbar actions, navigation hooks and command predicates for the historical charts,
 * which are up to three XamDataChart instances inside a Grid. Chart-type buttons go through
 * ChangeGraphType, which sets GraphType and RefreshNeeded. Saving a screenshot takes two steps:
 * SaveScreenshot publishes a save-file dialog request, and SaveScreenshot_Callback later renders
 * Grid to a PNG at the chosen path. Printing runs PrintScreenshot, then HandleGraphReport, which
 * inverts chart colors, captures bitmaps through GetPrintData, restores the colors and publishes a
 * report preview. Navigating to the view rebuilds data, tree and toolbar, and leaving it clears
 * the published toolbar items. Each method logs any exception through Logger.ExceptionTrap and
 * rethrows it.
 */
#region Usings

using System;
using DraraLix.Common.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Resources;
using Support;

#endregion

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        #region Toolbar Item Handlers

        /// <summary>
        /// Adds a commented point at the clicked time and value, then raises change notifications
        /// for CommentData and SeriesData. A null message does nothing. A SerieIndex outside
        /// CommentData's range throws, and the exception is logged and rethrown.
        /// </summary>
        private void AddComment_Callback(ShowAddCommentMessage mesg)
        {
            GraphValue value = null;

            try
            {
                if (mesg != null)
                {
                    // The outer index picks the series and [0] takes its first entry, so each
                    // series must already have at least one comment entry whose Data collection
                    // receives the point.
                    ObservableCollection<GraphValue> comments = CommentData[mesg.SerieIndex][0].Data;

                    value = new GraphValue()
                    {
                        Timestamp = mesg.XAxisDateTime,
                        Value = mesg.YAxisValue,
                        Comment = mesg.Comment
                    };

                    comments.Add(value);

                    OnPropertyChanged(() => CommentData);
                    OnPropertyChanged(() => SeriesData);
                }
            }
            catch (Exception ex)
            {
                // value is logged with the exception; it is still null if the failure happened
                // before the point was built.
                Logger.ExceptionTrap(ex, this, mesg, value);
                throw;
            }
        }

        /// <summary>
        /// Each chart is reset only if it exists, so views with one, two or three charts all work.
        /// </summary>
        private void AutoScale()
        {
            try
            {
                if (Graph1 != null)
                {
                    Graph1.ResetZoom();
                }

                if (Graph2 != null)
                {
                    Graph2.ResetZoom();
                }
                if (Graph3 != null)
                {
                    Graph3.ResetZoom();
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Only requests the dialog through the event aggregator; the file is written when the
        /// handler invokes SaveScreenshot_Callback with the chosen path. The filter, extension and
        /// default name all come from resource strings.
        /// </summary>
        private void SaveScreenshot()
        {
            SaveFileMessage message = null;

            try
            {
                ShowSaveFileDialogEvent e = _ag.GetEvent <ShowSaveFileDialogEvent > ();
                message = new SaveFileMessage(SaveScreenshot_Callback);

                message.Filter =  ResourceStrings2.GetString(16348);
                message.DefaultExtension =  ResourceStrings2.GetString(16379);
                message.FileName =  ResourceStrings2.GetString(16410);
                e.Publish(message);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, message);
                throw;
            }
        }

        /// <summary>
        /// Renders the whole Grid at its current render size into a 96 DPI Pbgra32 bitmap and
        /// writes it as a single-frame PNG. FileMode.Create overwrites an existing file. When Grid
        /// is null, no file is written.
        /// </summary>
        private void SaveScreenshot_Callback(string filename)
        {
            RenderTargetBitmap bitmap = null;
            PngBitmapEncoder encoder = null;
            FileStream fstream = null;

            try
            {
                if (Grid == null)
                {
                    return;
                }

                Size size = Grid.RenderSize;
                // The casts truncate the size, so a render size of 800.6 x 450.4 gives an 800 x
                // 450 pixel image.
                bitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
                bitmap.Render(Grid);

                encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                fstream = new FileStream(filename, FileMode.Create);
                encoder.Save(fstream);
                fstream.Close();
            }
            catch (Exception ex)
            {
                // The path and any partly built bitmap, encoder and stream are logged together
                // with the exception.
                Logger.ExceptionTrap(ex, this, filename, bitmap, encoder, fstream);
                throw;
            }
        }

        /// <summary>
        /// Passes the same resource string that HandleGraphReport compares against, so the
        /// report-preview branch is taken.
        /// </summary>
        private void PrintScreenshot()
        {
            try
            {
                HandleGraphReport(ResourceStrings2.GetString(16417));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Builds and shows a print report. It inverts the chart colors, captures Grid and Legenda
        /// as bitmaps, switches the colors back, and packs SeriesData and GraphType into a
        /// report-info dictionary. The preview is published only when action matches the print
        /// resource string. Without Graph1 it returns before changing anything.
        /// </summary>
        private void HandleGraphReport(string action)
        {
            List<object> lstGraphs = null;
            Dictionary<string, object> dicResources = null;
            List<object> lstResults = null;
            Dictionary<string, object> dicReportInfo = null;

            try
            {
                if (Graph1 == null)
                {
                    return;
                }

                
                // Colors are switched before capture, so the bitmap shows the inverted scheme. The
                // second pass below restores white and black exactly: a white frame becomes black
                // and then white again. Any other solid color becomes white on the first pass and
                // black on the second.
                SwitchWhiteAndBlack(Graph1);
                // ReleaseBrush runs only in this pre-capture pass, not after the colors are
                // switched back.
                ReleaseBrush(Graph1);

                if (Graph2 != null)
                {
                    SwitchWhiteAndBlack(Graph2);
                    ReleaseBrush(Graph2);
                }
                if (Graph3 != null)
                {
                    SwitchWhiteAndBlack(Graph3);
                    ReleaseBrush(Graph3);
                }

                lstResults = new List<object>();
                // A single entry is built from the whole Grid and Legenda together with Source1,
                // so the report list always has exactly one item.
                lstResults.Add(GetPrintData(Grid, Legenda, Source1));
                lstGraphs = lstResults;

                // The restore pass uses the same null checks as the first pass, so each chart is
                // toggled an even number of times.
                SwitchWhiteAndBlack(Graph1);
                if (Graph2 != null)
                {
                    SwitchWhiteAndBlack(Graph2);
                }
                if (Graph3 != null)
                {
                    SwitchWhiteAndBlack(Graph3);
                }

                dicReportInfo = new Dictionary<string, object>();
                // The report gets the current SeriesData and GraphType objects under
                // resource-string keys.
                dicReportInfo.Add( ResourceStrings2.GetString(16428), SeriesData);
                dicReportInfo.Add( ResourceStrings2.GetString(16459), GraphType);
                dicResources = dicReportInfo;

                // For any other action nothing is published; the color round trip and the captured
                // bitmaps are then the only effects.
                if (action == ResourceStrings2.GetString(16417))
                {
                    _ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage( ResourceStrings2.GetString(16499), lstGraphs,  ResourceStrings2.GetString(16536), dicResources));
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, action, lstGraphs, dicResources, lstResults, dicReportInfo);
                throw;
            }
        }

        /// <summary>
        /// Wraps the source and two bitmaps, taken at scale 1 from the grid and the legend element,
        /// in a GraphPrintData. Channels is left null.
        /// </summary>
        private GraphPrintData GetPrintData(FrameworkElement grid, FrameworkElement legenda, Source source)
        {
            GraphPrintData pd = null, rt = null;

            try
            {
                rt = new GraphPrintData();
                rt.Source = source;
                rt.Channels = null;
                                rt.Graph = GraphHelper.GetBitmapFromUiElement(grid, 1d);
                rt.Legenda = GraphHelper.GetBitmapFromUiElement(legenda, 1d);
                pd = rt;

                return pd;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, grid, legenda, source, pd, rt);
                throw;
            }
        }

        /// <summary>
        /// Toggles the frame fill and every axis label and title foreground of a XamDataChart.
        /// White becomes black, and any other solid color becomes white. Elements that are not
        /// charts, and brushes that are not solid, are left unchanged.
        /// </summary>
        private void SwitchWhiteAndBlack(UIElement element)
        {
            XamDataChart chart = null;
            SolidColorBrush frame_b = null;
            Axis axis = null;
            SolidColorBrush label_b = null;
            SolidColorBrush title_b = null;

            try
            {
                chart = element as XamDataChart;
                if (chart != null)
                {
                    frame_b = chart.FrameFill as SolidColorBrush;
                    if (frame_b != null)
                    {
                        // New brushes are assigned instead of changing the Color of the existing
                        // brush instance.
                        chart.FrameFill = (frame_b.Color == Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
                    }

                    foreach (Axis ax in chart.Axes)
                    {
                        // The loop variable is copied to an outer local so that, if the loop
                        // throws, the log shows the axis being processed.
                        axis = ax;
                        if (axis.LabelSettings != null)
                        {
                            label_b = axis.LabelSettings.Foreground as SolidColorBrush;
                            if (label_b != null)
                            {
                                axis.LabelSettings.Foreground = (label_b.Color == Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
                            }
                        }
                        if (axis.TitleSettings != null)
                        {
                            title_b = axis.TitleSettings.Foreground as SolidColorBrush;
                            if (title_b != null)
                            {
                                axis.TitleSettings.Foreground = (title_b.Color == Colors.White) ? new SolidColorBrush(Colors.Black) : new SolidColorBrush(Colors.White);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, element, chart, frame_b, axis, label_b, title_b);
                throw;
            }
        }

        /// <summary>
        /// Each of the five chart-type handlers only passes a fixed GraphType to ChangeGraphType.
        /// </summary>
        private void ColumnGraph()
        {
            try
            {
                ChangeGraphType(GraphType.Column);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private void LineGraph()
        {
            try
            {
                ChangeGraphType(GraphType.Line);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private void ScatterGraph()
        {
            try
            {
                ChangeGraphType(GraphType.Scatter);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private void SplineGraph()
        {
            try
            {
                ChangeGraphType(GraphType.Spline);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private void StepLineGraph()
        {
            try
            {
                ChangeGraphType(GraphType.StepLine);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        #endregion Toolbar Item Handlers

        /// <summary>
        /// Redrawing does not happen here; setting RefreshNeeded signals whatever watches that flag
        /// to rebuild the charts in the new type.
        /// </summary>
        private void ChangeGraphType(GraphType type)
        {
            try
            {
                GraphType = type;
                RefreshNeeded = true;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, type);
                throw;
            }
        }

        #region INavigationAware

        /// <summary>
        /// Runs on every navigation to this view: it loads data, builds the tree and toolbar in
        /// that order, and then publishes _toolbarItems for the shared toolbar.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            try
            {
                LoadData();
                BuildTree();
                BuildToolbar();

                _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        /// <summary>
        /// Returning true for every context lets Prism reuse this existing instance for any
        /// navigation request to the view instead of creating a new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            try
            {
                // Publishing null clears this view's toolbar items when the user navigates away.
                _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(null);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, navigationContext);
                throw;
            }
        }

        #endregion INavigationAware

        #region PropertyHandlers

        #region IsBusy

        /// <summary>
        /// These explicit interface members forward to the class's own properties, so callers using
        /// IHistoricalViewModel read and write the same state as bindings on the class.
        /// </summary>
        bool IHistoricalViewModel.IsBusy
        {
            get
            {
                try
                {
                    return IsBusy;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    IsBusy = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        #endregion IsBusy

        #region HasErrors

        /// <summary>
        /// Read-only through the interface; the validation state is only set inside the class.
        /// </summary>
        bool IHistoricalViewModel.HasErrors
        {
            get
            {
                try
                {
                    return HasErrors;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
        }

        #endregion HasErrors

        #region ErrorMessage

        string IHistoricalViewModel.ErrorMessage
        {
            get
            {
                try
                {
                    return ErrorMessage;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
        }

        #endregion ErrorMessage

        #region RefreshNeeded

        /// <summary>
        /// Writable through the interface, so an outside caller can reset the flag after redrawing.
        /// </summary>
        bool IHistoricalViewModel.RefreshNeeded
        {
            get
            {
                try
                {
                    return RefreshNeeded;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    RefreshNeeded = value;
                }
                catch (Exception ex)
                {
                    Logger.ExceptionTrap(ex, this, value);
                    throw;
                }
            }
        }

        #endregion RefreshNeeded

        #endregion PropertyHandlers

        #region CanExecuteCommandHandlers

        /// <summary>
        /// Command predicate; the argument is ignored, and the result depends only on IsBusy.
        /// </summary>
        private bool IsNotBusy(bool? i)
        {
            try
            {
                return !IsBusy;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, i);
                throw;
            }
        }

        /// <summary>
        /// Shared test: SeriesData exists, has at least one series, and its first series has at
        /// least one point. The int? argument is ignored. For example, two series where the first
        /// is empty give false, even if the second has points.
        /// </summary>
        private bool HasSeriesPoints(int? i)
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, i);
                throw;
            }
        }

        /// <summary>
        /// Despite its name, this ignores the id and repeats the same first-series test.
        /// </summary>
        private bool HasSeriesPointsForId(int? i)
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, i);
                throw;
            }
        }

        /// <summary>
        /// Same first-series test; the source argument is not used.
        /// </summary>
        private bool HasSeriesPointsForSource(int? i)
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, i);
                throw;
            }
        }

        /// <summary>
        /// True once the primary chart exists, whether or not it has data.
        /// </summary>
        private bool HasPrimaryChart()
        {
            try
            {
                return (Graph1 != null);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        /// <summary>
        /// The parameterless predicates below repeat the same three-step first-series test.
        /// </summary>
        private bool HasSeriesData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowSeriesData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowTrendData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowLimitData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowSeriesValues()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowChartData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        private bool CanShowGraphData()
        {
            try
            {
                return ((SeriesData != null) && (SeriesData.Count > 0) && (SeriesData[0].Count > 0));
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        /// <summary>
        /// A source is selectable exactly when its PowerQualityDevice flag is set. A null source
        /// throws, and the exception is logged with the source and rethrown.
        /// </summary>
        private static bool IsSourceSelectable(Source s)
        {
            try
            {
                return s.PowerQualityDevice;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, s);
                throw;
            }
        }

        /// <summary>
        /// Regenerates harmonic data only when Source1 is set and the date selection is marked
        /// dirty; the dirty flag is not cleared here.
        /// </summary>
        private void ApplyPendingDateSelection()
        {
            try
            {
                if (Source1 != null && _dateSelectionDirty)
                {
                    GenerateHarmonicData();
                }
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this);
                throw;
            }
        }

        /// <summary>
        /// The range is inclusive at both ends: a value stamped exactly at StartDateTime or
        /// EndDateTime counts as selected.
        /// </summary>
        private bool IsSeriesValueSelected(SeriesValue val)
        {
            try
            {
                return (val.Timestamp >= StartDateTime) && (val.Timestamp <= EndDateTime);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, val);
                throw;
            }
        }

        private GraphValue CreateGraphValue(RecordedValue p)
        {
            GraphValue rt = null;

            try
            {
                rt = new GraphValue();
                rt.Timestamp = p.Timestamp.ToLocalTime();

                rt.Value = (string.IsNullOrWhiteSpace(p.Value)) ? null : (double?)Convert.ToDouble(p.Value.Replace(_convSep1, _convSep2));
                return rt;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, p, rt);
                throw;
            }
        }

        /// <summary>
        /// Child selector for walking the tree; a null item throws, and the exception is logged
        /// with the item.
        /// </summary>
        private static IEnumerable<TreeItem> GetTreeChildren(TreeItem t)
        {
            try
            {
                return t.Children;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, t);
                throw;
            }
        }

        /// <summary>
        /// An indeterminate (null) IsChecked counts as not checked.
        /// </summary>
        private static bool IsTreeItemChecked(TreeItem t)
        {
            try
            {
                return (t.IsChecked.HasValue) ? (bool)t.IsChecked : false;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, t);
                throw;
            }
        }

        /// <summary>
        /// Not the complement of IsTreeItemChecked: an indeterminate item returns false from both,
        /// so it is neither checked nor unchecked.
        /// </summary>
        private static bool IsTreeItemUnchecked(TreeItem t)
        {
            try
            {
                return (t.IsChecked.HasValue) ? !((bool)t.IsChecked) : false;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, t);
                throw;
            }
        }

        /// <summary>
        /// Only CategoryDateTimeXAxis instances count as visible; every other axis type returns
        /// false.
        /// </summary>
        private static bool IsAxisVisible(Axis a)
        {
            try
            {
                return a is CategoryDateTimeXAxis;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, a);
                throw;
            }
        }

        #endregion CanExecuteCommandHandlers
    }
}
