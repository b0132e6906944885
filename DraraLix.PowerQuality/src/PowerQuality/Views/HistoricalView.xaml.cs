/*
 * Code-behind for a view that shows up to three stacked data charts and a preview chart, all
 * filled from an IHistoricalViewModel. The constructor binds the view model, hands it the view,
 * legend panel, graph grid and first chart, and subscribes to its PropertyChanged. Each SeriesData
 * change runs RefreshGraphs, which calls ClearGraphs first. It then moves the view model's
 * prebuilt axes and series into the charts and builds one legend block per data set. Legend check
 * boxes and color pickers call back into handlers that find the target chart from the last
 * character of the control's name and the series from its Tag.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Xceed.Wpf.Toolkit;
using DraraLix.Common.Helpers;
using DraraLix.PowerQuality.Interfaces;

namespace DraraLix.PowerQuality.Views
{
    /// <summary>
    /// Interaction logic for HistoricalView.xaml
    /// </summary>
    public partial class HistoricalView
    {
        //*******************************
        #region Fields
        //*******************************

        private readonly IHistoricalViewModel _vm;

        //*******************************
        #endregion
        #region Constructors
        //*******************************

        public HistoricalView(IHistoricalViewModel vm)
        {
            _vm = vm;

            // THE DataContext is an instance of the IHistoricalViewModel
            DataContext = _vm;
            // Language is inherited by child elements, and WPF bindings format with en-US unless
            // it is set, so the current culture's tag is applied for the whole view.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            // The named controls are null until InitializeComponent runs, so every hand-off to the
            // view model must come after it.
            InitializeComponent();

            // Give the view to the model
            _vm.View = this;
            // Give the legend to the model
            _vm.Legenda = spLegenda;
            // Give the graph grid to the model
            _vm.Grid = grdGraphs;
            // Give the first graph to the model
            _vm.Graph1 = dataChart1;
            // Refresh graphs on PropertyChanged
            _vm.PropertyChanged += _vm_PropertyChanged;
        }
        //*******************************
        #endregion
        #region Events handling
        //*******************************

        private void _vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a SeriesData change rebuilds the charts; every other property change is ignored
            // here.
            if (e.PropertyName == "SeriesData")
                RefreshGraphs();
        }

        /// <summary>
        /// Only the three main charts are reset; the preview chart keeps its zoom.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Reset the zoom of the charts
            dataChart1.ResetZoom();
            dataChart2.ResetZoom();
            dataChart3.ResetZoom();
        }

        private async void XamDataTree_ActiveNodeChanged(object sender, ActiveNodeChangedEventArgs e)
        {
        }

        //*******************************
        #endregion
        #region Privates methods
        //*******************************

        private void RefreshGraphs()
        {
            // Clearing first means each refresh starts from empty charts, with rows two and three
            // collapsed and no Graph2 or Graph3 on the view model.
            ClearGraphs();

            // Only axes, no data
            if (_vm.SeriesData.Count == 0 && _vm.GraphAxes.Count > 0)
            {
                // With no data sets but at least one axis set, only the first chart gets axes, so
                // it shows axes without data, and the preview chart stays empty.
                foreach (var axis in _vm.GraphAxes[0])
                    dataChart1.Axes.Add(axis);

                return;
            }

            // Index i selects the chart as well as GraphAxes[i], GraphSeries[i] and SeriesData[i],
            // so both lists need at least as many entries as SeriesData or indexing throws. For
            // example, two data sets fill dataChart1 and dataChart2 and leave row three at zero
            // height.
            for (int i = 0; i < _vm.SeriesData.Count; i++)
            {
                XamDataChart chart;
                if (i == 0)
                {
                    chart = dataChart1;
                }
                else if (i == 1)
                {
                    chart = dataChart2;
                    // ClearGraphs set row two to zero height, so copying row one's height shows it
                    // at the same size; the chart is then handed to the view model.
                    graphRow2.Height = graphRow1.Height;
                    _vm.Graph2 = dataChart2;
                }
                else
                {
                    chart = dataChart3;
                    graphRow3.Height = graphRow1.Height;
                    _vm.Graph3 = dataChart3;
                }

                // Create axis
                foreach (var axis in _vm.GraphAxes[i])
                    chart.Axes.Add(axis);

                foreach (var series in _vm.GraphSeries[i])
                    chart.Series.Add(series);

                // Create axis for previewDatachart
                if (i == 0)
                {
                    // The preview chart is filled once, on the first pass, from its own axis and
                    // series lists.
                    foreach (var s in _vm.PreviewGraphAxes)
                        previewDataChart.Axes.Add(s);

                    foreach (var s in _vm.PreviewGraphSeries)
                        previewDataChart.Series.Add(s);
                }

                // Build the legend of the graph
                if (spLegenda == null || spLegenda.Children == null) continue;

                // Reaching here means the legend panel exists, so each chart gets one bordered
                // block holding a source label and one item per data set.
                var border = new Border();
                var stackPanel = new StackPanel { Orientation = Orientation.Vertical };
                
                // The header shows the Tag of the source that matches this chart, or an empty
                // label when that source is null.
                if (i == 0)
                    stackPanel.Children.Add(new Label { Content = _vm.Source1 != null ? _vm.Source1.Tag : null });
                if (i == 1)
                    stackPanel.Children.Add(new Label { Content = _vm.Source2 != null ? _vm.Source2.Tag : null });
                if (i == 2)
                    stackPanel.Children.Add(new Label { Content = _vm.Source3 != null ? _vm.Source3.Tag : null });

                foreach (var seriesData in _vm.SeriesData[i])
                {
                    // Each item gets the chart's series list, the chart index as a string, and the
                    // click and color handlers defined below.
                    stackPanel.Children.Add(
                        GraphHelper.CreateLegendItem(_vm.GraphSeries[i], seriesData, i.ToString(), checkBox_Click, cp_SelectedColorChanged));
                }
                border.Child = stackPanel;

                // The border is also kept on the view model, in the slot that matches the chart.
                if (i == 0) _vm.Legenda1 = border;
                else if (i == 1) _vm.Legenda2 = border;
                else if (i == 2) _vm.Legenda3 = border;

                spLegenda.Children.Add(border);
            }
        }

        private void ClearGraphs()
        {
            // Unhook the legend check boxes
            if (spLegenda != null && spLegenda.Children != null)
            {
                foreach (var child in spLegenda.Children)
                {
                    var checkBox = child as CheckBox;

                    if (checkBox != null && checkBox.IsChecked.HasValue)
                        checkBox.Click -= checkBox_Click;
                }

                spLegenda.Children.Clear();
            }

            // All four charts are emptied whatever the current data count, so nothing from a
            // larger earlier set remains.
            dataChart1.Axes.Clear();
            dataChart2.Axes.Clear();
            dataChart3.Axes.Clear();

            previewDataChart.Axes.Clear();

            dataChart1.Series.Clear();
            dataChart2.Series.Clear();
            dataChart3.Series.Clear();
            previewDataChart.Series.Clear();

            // Zero height hides rows two and three until RefreshGraphs needs them again.
            graphRow2.Height = new GridLength(0);
            graphRow3.Height = new GridLength(0);

            _vm.Graph2 = null;
            _vm.Graph3 = null;
        }

        /// <summary>
        /// Handle the cp_SelectedColorChanged command
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Old color and the new color</param>
        private void cp_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            // Both the picker and its target come from the sender: its Tag gives the series field,
            // and the last character of its name gives the chart.
            var colorPicker = sender as ColorPicker;

            if (colorPicker != null)
            {
                string field = Convert.ToString(colorPicker.Tag);
                var dataChart = GetDataChart(colorPicker.Name);
                if (dataChart == null)
                    return;
                // Find charts into datacharts
                var dataChartSeries = dataChart.Series.FirstOrDefault(
                    s => s.Name == Consts.SERIE_NAME_CONTAINER + field) as HorizontalAnchoredCategorySeries;
                // The as cast yields null for other series types, so only a category series with
                // this name is recolored here. A null SelectedColor leaves both Brush and Outline
                // unchanged.
                if (dataChartSeries != null && colorPicker.SelectedColor != null)
                {
                    Color color = (Color) colorPicker.SelectedColor;
                    dataChartSeries.Brush = new SolidColorBrush(color);
                    dataChartSeries.Outline = new SolidColorBrush(color);
                }
                // The preview chart is searched with the preview prefix and the same field, so one
                // pick recolors the series in both charts.
                var previewDataChartSeries =
                 previewDataChart.Series.FirstOrDefault(
                     s => s.Name == Consts.SERIE_NAME_PREVIEW_CONTAINER + field) as HorizontalAnchoredCategorySeries;
                if (previewDataChartSeries != null && colorPicker.SelectedColor != null)
                {
                    Color color = (Color)colorPicker.SelectedColor;
                    previewDataChartSeries.Brush = new SolidColorBrush(color);
                    previewDataChartSeries.Outline = new SolidColorBrush(color);
                }

                // The same two lookups repeat for scatter series, which the category cast above
                // passes over.
                var dataChartScatterSeries = dataChart.Series.FirstOrDefault(
                    s => s.Name == Consts.SERIE_NAME_CONTAINER + field) as ScatterSeries;
                if (dataChartScatterSeries != null && colorPicker.SelectedColor != null)
                {
                    Color color = (Color)colorPicker.SelectedColor;
                    dataChartScatterSeries.Brush = new SolidColorBrush(color);
                    dataChartScatterSeries.Outline = new SolidColorBrush(color);
                }
                var previewDataChartScatterSeries =
                 previewDataChart.Series.FirstOrDefault(
                     s => s.Name == Consts.SERIE_NAME_PREVIEW_CONTAINER + field) as ScatterSeries;
                if (previewDataChartScatterSeries != null && colorPicker.SelectedColor != null)
                {
                    Color color = (Color)colorPicker.SelectedColor;
                    previewDataChartScatterSeries.Brush = new SolidColorBrush(color);
                    previewDataChartScatterSeries.Outline = new SolidColorBrush(color);
                }
            }
        }
        private XamDataChart GetDataChart(string name)
        {  
            // Only the last character matters: a name ending in 2 gives dataChart2 and any other
            // ending gives null. An empty name throws ArgumentOutOfRangeException, and a null name
            // throws NullReferenceException.
            var dataChartNumber = name.Substring(name.Length - 1, 1);

            switch (dataChartNumber)
            {
                case "1":
                    return dataChart1;
                case "2":
                    return dataChart2;
                case "3":
                    return dataChart3;
            }

            return null;
        }

        private void checkBox_Click(object sender, RoutedEventArgs e)
        {
            var wrappedCheckBox = sender as CheckBox;

            if (wrappedCheckBox != null)
            {
                // An unset IsChecked is ignored, so the casts to bool below cannot fail.
                if (wrappedCheckBox.IsChecked != null)
                {

                    string field = Convert.ToString(wrappedCheckBox.Tag);
                    var dataChart = GetDataChart(wrappedCheckBox.Name);
                    if (dataChart == null)
                        return;

                    // First throws InvalidOperationException when no series in the chart has this
                    // name.
                    var categorySeries =
                     dataChart.Series.First(s => s.Name == Consts.SERIE_NAME_CONTAINER + field);
                    // A checked box shows the series, and an unchecked one collapses it so it
                    // takes no space.
                    categorySeries.Visibility = ((bool)wrappedCheckBox.IsChecked)
                        ? Visibility.Visible
                        : Visibility.Collapsed;

                    // Set SERIE_NAME_PREVIEW_CONTAINER
                    if (dataChart.Name == Consts.DATA_CHART)
                    {
                        // Only the chart whose Name equals Consts.DATA_CHART also toggles the
                        // matching preview series, which is found with the preview prefix.
                        var catSeriesPrev = previewDataChart.Series.First(
                            s => s.Name == Consts.SERIE_NAME_PREVIEW_CONTAINER + field);
                        catSeriesPrev.Visibility = ((bool)wrappedCheckBox.IsChecked)
                            ? Visibility.Visible
                            : Visibility.Collapsed;
                    }
                }
            }
        }
      

        //*******************************
        #endregion
    }
}
