/*
 * Code-behind for the history grid view. It shares its view model with the chart view through
 * IHistoryViewModel, sets it as DataContext, forwards navigation calls to it, and hands it the
 * grid control. It sets Language from the current culture before the XAML loads.
 */
namespace DraraLix.Scada.Views.History
{
    using Infragistics.Controls.Grids;
    using Interfaces;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Microsoft.Practices.Prism.Regions;
    using Xtr = Resources.ApplicationResources;

    public partial class HistoryList : UserControl, INavigationAware
    {
        private readonly IHistoryViewModel _vm;

        public HistoryList(IHistoryViewModel vm)
        {
            _vm = vm;

            DataContext = vm;

            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);

            InitializeComponent();

            // Year 1 means EndDate is still unset. The default range runs from yesterday to tomorrow,
            // and a range already chosen is kept.
            if (vm.EndDate.Year == 1)
            {
                vm.StartDate = System.DateTime.Today.AddDays(-1);

                vm.EndDate = System.DateTime.Today.AddDays(1);
            }

            // xwgMain exists only after InitializeComponent, so this assignment must follow it.
            vm.Grid = xwgMain;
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
