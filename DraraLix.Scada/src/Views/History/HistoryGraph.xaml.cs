/*
 * Code-behind for the history chart view. The injected view model serves as DataContext, receives
 * navigation callbacks, and is given references to the main chart and the preview chart. The
 * language is taken from the current culture before InitializeComponent, so the loaded elements
 * inherit it for formatting.
 */
namespace DraraLix.Scada.Views.History
{
    using Infragistics.Controls.Charts;
    using Interfaces;
    using Microsoft.Practices.Prism.Regions;
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Xtr = Resources.ApplicationResources;

    public partial class HistoryGraph : UserControl, INavigationAware
    {
        private readonly IHistoryViewModel _vm;

        public HistoryGraph(IHistoryViewModel vm)
        {
            _vm = vm;

            DataContext = vm;

            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);

            InitializeComponent();

            // Year 1 means EndDate still holds default(DateTime). The range then defaults to yesterday
            // through tomorrow, a two-day window around today. A range set by a previous view
            // stays as it is.
            if (vm.EndDate.Year == 1)
            {
                vm.StartDate = DateTime.Today.AddDays(-1);

                vm.EndDate = DateTime.Today.AddDays(1);
            }

            // The chart fields exist only after InitializeComponent, so these assignments must
            // come after it.
            vm.Graph = dataChart;

            vm.PreviewGraph = previewDataChart;
        }

        /// <summary>
        /// Calls Rewind on the main chart when a menu item is clicked.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            dataChart.Rewind();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _vm.OnNavigatedTo(navigationContext);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return _vm.IsNavigationTarget(navigationContext);
        }

        /// <summary>
        /// Leaving the view does nothing, and the view model is not notified.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        { }
    }
}
