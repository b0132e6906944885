/*
 * Draws a main chart and a preview chart from axes and series prepared by the view model, plus a
 * legend whose items toggle series visibility and pick colours. The constructor hands the view,
 * the main chart and the legend panel to the view model, then listens for PropertyChanged. Each
 * SeriesData change runs RefreshGraphs, which first empties the charts and legend through
 * ClearGraphs. Legend items identify their series by a Tag equal to the series name with spaces
 * replaced by underscores, which the click and colour handlers match in both charts.
 */
using Infragistics.Controls.Charts;
using DraraLix.Common;
using DraraLix.Common.Classes;
using DraraLix.Common.Helpers;
using DraraLix.PowerQuality.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Practices.Unity;
using Xceed.Wpf.Toolkit;

namespace DraraLix.PowerQuality.Views
{
    /// <summary>
    /// Interaction logic for ScopeAndTenMsGraph.xaml
    /// </summary>
    public partial class ScopeAndTenMsGraph : UserControl
    {

        #region Private readonly fields

        private readonly IScopeAndTenMsViewModel _vm;


         #endregion

        public ScopeAndTenMsGraph(IScopeAndTenMsViewModel vm)
        {
            _vm = vm;
            DataContext = vm;
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            this.InitializeComponent();
            // These elements exist only after InitializeComponent, so they are handed to the view
            // model here.
            _vm.UIElement = this;
            _vm.Graph = dataChart1;
            _vm.Legenda = spLegenda;
            _vm.PropertyChanged += _vm_PropertyChanged;
            // Unloaded detaches the handler, so Loaded reattaches it when the control is shown
            // again; removing first keeps a single subscription on the first load, when the
            // constructor has already attached it.
            Loaded += (s, e) =>
            {
                _vm.PropertyChanged -= _vm_PropertyChanged;
                _vm.PropertyChanged += _vm_PropertyChanged;
            };

            Utilities.Win10LooksForSomeControls(this, "Grid");
        }

       
       
        #region UI events
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            _vm.PropertyChanged -= _vm_PropertyChanged;
        }
        void _vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a SeriesData change triggers a rebuild; other property changes are ignored.
            if (e.PropertyName.Equals("SeriesData"))
            {
                this.RefreshGraphs();
            }
        }
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Copies only the main chart; the preview chart is not included.
            Utilities.CopyDataChartToClipboard(dataChart1);
        }

        /// <summary>
        /// Event handler for color change event
        /// </summary>
        /// <param name="sender">Color picker</param>
        /// <param name="e">Event arguments</param>
        private void cp_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            var colorPicker = sender as ColorPicker;
            if (colorPicker != null)
            {
                // The Tag is compared with series names whose spaces become underscores: a series
                // named "Phase A" matches the Tag "Phase_A".
                string name = Convert.ToString(colorPicker.Tag);
                // Each lookup casts to one series type, so only HorizontalAnchoredCategorySeries
                // and ScatterSeries are recoloured; other types and unmatched names stay as they
                // are, and a null colour changes nothing.
                var hap = dataChart1.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name) as HorizontalAnchoredCategorySeries;
                if (hap != null)
                {
                    if (colorPicker.SelectedColor != null)
                    {
                        Color selectedColor = colorPicker.SelectedColor.Value;
                        // Line and markers get separate brushes of the same colour.
                        hap.Brush = new SolidColorBrush(selectedColor);
                        hap.MarkerBrush = new SolidColorBrush(selectedColor);
                    }
                }

                // The preview chart is recoloured the same way so both charts match.
                var horPreview = previewDataChart.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name) as HorizontalAnchoredCategorySeries;
                if (horPreview != null)
                {
                    if (colorPicker.SelectedColor != null)
                    {
                        Color selectedColor = colorPicker.SelectedColor.Value;
                        horPreview.Brush = new SolidColorBrush(selectedColor);
                        horPreview.MarkerBrush = new SolidColorBrush(selectedColor);
                    }
                }

                var scS = dataChart1.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name) as ScatterSeries;
                if (scS != null)
                {
                    if (colorPicker.SelectedColor != null)
                    {
                        Color selectedColor = colorPicker.SelectedColor.Value;
                        scS.Brush = new SolidColorBrush(selectedColor);
                        scS.MarkerBrush = new SolidColorBrush(selectedColor);
                    }
                }

                var scSR = previewDataChart.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name) as ScatterSeries;
                if (scSR != null)
                {
                    if (colorPicker.SelectedColor != null)
                    {
                        Color selectedColor = colorPicker.SelectedColor.Value;
                        scSR.Brush = new SolidColorBrush(selectedColor);
                        scSR.MarkerBrush = new SolidColorBrush(selectedColor);
                    }
                }
            }

        }

        private void checkBox_Click(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                if (checkBox.IsChecked != null)
                {
                    string name = Convert.ToString(checkBox.Tag);
                    // Checked shows the matching series and unchecked collapses it in both charts;
                    // a series with that name is expected in each chart.
                    dataChart1.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name).Visibility = (bool)checkBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                    previewDataChart.Series.FirstOrDefault(x => x.Name.Replace(" ", "_") == name).Visibility = (bool)checkBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        #endregion

        #region Private methods


        /// <summary>
        /// Rebuilds both charts and the legend from the view model's current collections, starting
        /// from an empty state.
        /// </summary>
        private void RefreshGraphs()
        {
            this.ClearGraphs();
            foreach (Axis axis in _vm.GraphAxes)
            {
                dataChart1.Axes.Add(axis);
            }

            // With axes but no series data, only the main chart's axes are shown and the preview
            // chart and legend stay empty; with no axes either, the rebuild continues.
            if (_vm.SeriesData.Count == 0 && _vm.GraphAxes.Count > 0)
                return;

            foreach (Series series in _vm.GraphSeries)
            {
                dataChart1.Series.Add(series);
            }
            foreach (Axis axis in _vm.PreviewGraphAxes)
            {
                previewDataChart.Axes.Add(axis);
            }
            foreach (Series series in _vm.PreviewGraphSeries)
            {
                previewDataChart.Series.Add(series);
            }

            //create checkBoxes
            if (spLegenda != null)
            {


                if (spLegenda.Children != null)
                {
                    #region Generate control to check
                    // The legend is one bordered vertical stack with an item per SeriesData entry,
                    // built by GraphHelper and wired to the checkbox and colour handlers above.
                    Border bd = GraphHelper.CreateLegendBorder();

                    StackPanel mainStackPanel = new StackPanel { Orientation = Orientation.Vertical };

                    foreach (SeriesData series in _vm.SeriesData)
                    {
                        mainStackPanel.Children.Add(GraphHelper.CreateLegendItem(_vm.GraphSeries, series, string.Empty, checkBox_Click, cp_SelectedColorChanged));
                    }

                    bd.Child = mainStackPanel;

                    spLegenda.Children.Add(bd);

                    #endregion Generate control to check
                }
            }
        }

        /// <summary>
        /// Empties the legend panel and the axes and series of both charts so RefreshGraphs can add
        /// them again without duplicates.
        /// </summary>
        private void ClearGraphs()
        {
            if (spLegenda != null)
            {
                #region Generate control to check

                if (spLegenda.Children != null)
                {
                    // Only direct CheckBox children that are checked have checkBox_Click detached
                    // before the panel is cleared.
                    foreach (object obj in spLegenda.Children)
                    {
                        var cb = obj as CheckBox;
                        if (cb != null)
                        {
                            var isChecked = cb.IsChecked;
                            if (isChecked != null && (bool) isChecked)
                            {
                                cb.Click -= checkBox_Click;
                            }
                        }
                    }
                    spLegenda.Children.Clear();
                }

                #endregion Generate control to check
            }
          
            dataChart1.Axes.Clear();
            previewDataChart.Axes.Clear();
            dataChart1.Series.Clear();
            previewDataChart.Series.Clear();
        }

        #endregion Private methods


    }
}
