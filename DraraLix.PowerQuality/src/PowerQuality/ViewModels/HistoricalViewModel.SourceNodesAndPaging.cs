using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.PowerQuality.Interfaces;
using Microsoft.Practices.Prism.Regions;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// One empty series list per chart (up to three sources are charted).
        /// </summary>
        private List<ObservableCollection<SeriesData>> GetSeriesData()
        {
            return new List<ObservableCollection<SeriesData>>
            {
                new ObservableCollection<SeriesData>(),
                new ObservableCollection<SeriesData>(),
                new ObservableCollection<SeriesData>()
            };
        }

        /// <summary>
        /// Freezes the chart's series brushes before the chart is drawn into the report's bitmap, so
        /// the report can use them outside the chart.
        /// </summary>
        private static void ReleaseBrush(XamDataChart chart)
        {
            foreach (Series series in chart.Series)
            {
                if (series.Brush != null && series.Brush.CanFreeze && !series.Brush.IsFrozen)
                    series.Brush = (Brush)series.Brush.GetCurrentValueAsFrozen();
            }
        }

        /// <summary>
        /// Fills a power quality device's node with its measurement trees: voltage, current,
        /// frequency, 15-minute power, energy and 15-minute energy, then its channels by group.
        /// A tree that fails to build (null) is left out.
        /// </summary>
        private static void AddPmPqInfo(HistoricalViewModel vm, TreeItem node, BitmapImage image, int sourceId)
        {
            var trees = new[]
            {
                vm.BuildVoltageTreeItems(image, sourceId),
                vm.BuildCurrentTreeItems(image, sourceId),
                vm.BuildFrequencyTreeItems(image, sourceId),
                vm.BuildFifteenMinutePowerTreeItems(image, sourceId),
                vm.BuildEnergyTreeItems(image, sourceId),
                vm.BuildFifteenMinuteEnergyTreeItems(image, sourceId)
            };
            foreach (var tree in trees.Where(t => t != null))
            {
                tree.Parent = node;
                node.Children.Add(tree);
            }
            vm.BuildOverviewDeviceTreeItems(node, image, sourceId);
        }

        // A virtual meter's parameter groups: the virtual device's channels of the channel group of
        // that name.
        private static TreeItem AddVmVmsChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("Vms", image, sourceId); }
        private static TreeItem AddVmHarmonicsChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("Harmonics", image, sourceId); }
        private static TreeItem AddVmMinMaxChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("MinMax", image, sourceId); }
        private static TreeItem AddVmMinMaxMvChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("MinMaxMv", image, sourceId); }
        private static TreeItem AddVmLimitViolationsChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("LimitViolations", image, sourceId); }
        private static TreeItem AddVmEnvelopeChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("Envelope", image, sourceId); }
        private static TreeItem AddVmEventCaptureChParams(HistoricalViewModel vm, BitmapImage image, int sourceId) { return vm.BuildVirtualChannelGroup("EventCapture", image, sourceId); }

        private TreeItem BuildVirtualChannelGroup(string group, BitmapImage image, int sourceId)
        {
            var groupItem = new TreeItem { Image = image, Text = group, IsCheckable = false, IsChecked = false };
            foreach (var channel in _dbContext.Channels.Where(c => c.SourceId == sourceId && c.Group == group).ToList())
            {
                groupItem.Children.Add(new TreeItem { Text = channel.ChannelName, IsCheckable = true, IsChecked = false, IsLeaf = true, Parent = groupItem,
                                                      MeasurementInfo = new MeasurementInfo { SourceId = sourceId, ChannelId = channel.Id } });
            }
            return groupItem;
        }

        public DelegateCommand ViewPowerTableCommand { get; private set; }
        public DelegateCommand PreviousPageCommand { get; private set; }
        public DelegateCommand NextPageCommand { get; private set; }
        public DelegateCommand<XamDataChart> PreviousGraphCommand { get; private set; }
        public DelegateCommand<XamDataChart> NextGraphCommand { get; private set; }

        // View state set on loading and reset on a source change; nothing reads it yet.
        public bool ActivateSourceTree { get; set; }
        public int DataCollectionMaxSize { get; set; }
        public double? LeftAxisMax { get; set; }
        public double? LeftAxisMin { get; set; }
        public DateTime? SelectedGraphStartDate { get; set; }
        public DateTime? SelectedGraphEndDate { get; set; }
        public FrameworkElement PowerTableControl { get; set; }
        public FrameworkElement MeasurementTreeControl { get; set; }
        public DataTable PowerTableData { get; set; }

        /// <summary>
        /// A page is the chosen period: the previous or next page moves the period back or forward by
        /// its own length and charts the selection again.
        /// </summary>
        private void PreviousPage() { MovePeriod(-1); }
        private void NextPage() { MovePeriod(1); }

        private void MovePeriod(int pages)
        {
            try
            {
                TimeSpan length = EndDateTime - StartDateTime;
                StartDateTime = StartDateTime.AddTicks(length.Ticks * pages);
                EndDateTime = EndDateTime.AddTicks(length.Ticks * pages);
                GenerateGraph(true);
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, pages);
                throw;
            }
        }

        /// <summary>
        /// The previous or next graph is the part of the graph one chart window before or after the
        /// part the (zoomed) chart shows, kept within the whole graph.
        /// </summary>
        private void PreviousGraph(XamDataChart chart) { MoveChartWindow(chart, -1); }
        private void NextGraph(XamDataChart chart) { MoveChartWindow(chart, 1); }

        private void MoveChartWindow(XamDataChart chart, int windows)
        {
            try
            {
                Rect window = chart.WindowRect;
                window.X = Math.Max(0, Math.Min(1 - window.Width, window.X + windows * window.Width));
                chart.WindowRect = window;
            }
            catch (Exception ex)
            {
                Logger.ExceptionTrap(ex, this, chart, windows);
                throw;
            }
        }
    }
}
