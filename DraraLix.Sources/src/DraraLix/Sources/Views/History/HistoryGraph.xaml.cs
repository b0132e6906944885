/*
 * Code-behind for a history chart view that uses IHistoryDataViewModel as its binding context. It
 * keeps the view model's Graph pointing at whichever of five data charts is visible, recomputing
 * this at construction, on chart visibility changes and on channel changes. A menu item passes all
 * five charts to ExcelGenerator, whichever one is shown. An unset date range is replaced with a
 * default window when the view is created.
 */
using System;
using System.Globalization;
using System.Timers;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DraraLix.Sources.Interfaces;

namespace DraraLix.Sources.Views.History
{
    /// <summary>
    /// HistoryGraph.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HistoryGraph
    {
        private readonly IHistoryDataViewModel _vm;

        public HistoryGraph(IHistoryDataViewModel vm)
        {
            this._vm = vm;
            this.DataContext = vm;
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            this.InitializeComponent();

            // Year 1 means StartDate still holds default(DateTime). The range then becomes seven
            // days ago through tomorrow at the current time of day: created on the 10th, it spans
            // the 3rd to the 11th.
            if (vm.StartDate.Year == 1)
            {
                vm.StartDate = DateTime.Now.AddDays(-7);
                vm.EndDate = DateTime.Now.AddDays(1);
            }
            this.cmbChannel.ItemsSource = this._vm.Channels;

            this.SetCurrentVisibleGraph();
        }

        #region Private Methods

        private void cmbChannel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reuses the visibility handler, which ignores its arguments, so null and default
            // values are enough.
            this.dataChart_IsVisibleChanged(null, default(DependencyPropertyChangedEventArgs));
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            Common.ExcelGenerator.SaveDataChartToCsv(columnDataChart);
            Common.ExcelGenerator.SaveDataChartToCsv(lineDataChart);
            Common.ExcelGenerator.SaveDataChartToCsv(scatterDataChart);
            Common.ExcelGenerator.SaveDataChartToCsv(splineDataChart);
            Common.ExcelGenerator.SaveDataChartToCsv(stepDataChart);
        }

        private void dataChart_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.SetCurrentVisibleGraph();
        }

        private void SetCurrentVisibleGraph()
        {
            // The checks run in order with no else, so if several charts are visible the last one
            // checked (step) wins. If none is visible, Graph keeps its previous value.
            if (this.columnDataChart.Visibility == Visibility.Visible)
            {
                this._vm.Graph = this.columnDataChart;
            }
            if (this.lineDataChart.Visibility == Visibility.Visible)
            {
                this._vm.Graph = this.lineDataChart;
            }
            if (this.scatterDataChart.Visibility == Visibility.Visible)
            {
                this._vm.Graph = this.scatterDataChart;
            }
            if (this.splineDataChart.Visibility == Visibility.Visible)
            {
                this._vm.Graph = this.splineDataChart;
            }
            if (this.stepDataChart.Visibility == Visibility.Visible)
            {
                this._vm.Graph = this.stepDataChart;
            }
        }
        #endregion


    }
}
