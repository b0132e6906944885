/*
 * Navigation view for check-and-repair. It builds itself only when licence feature 20 is allowed:
 * in that case it stores and binds the recover view model, applies the culture and builds its
 * XAML. Otherwise it only calls SecureAction.ShowRegistrationOnly and leaves _vm null. Each
 * navigation to the view refreshes the stored view model's data, if one was stored.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.Actions.Interfaces;
using Microsoft.Practices.Prism.Regions;
using DraraLix.DataLayer;
using DraraLix.DataLayer.Actions;
using DraraLix.DataLayer.Papers;
using DraraLix.Resources.Localization;
using DraraLix.Licensing;

namespace DraraLix.Actions.Views
{
    /// <summary>
    ///     Interaction logic for CheckAndRepair.xaml
    /// </summary>
    public partial class CheckAndRepair : UserControl, INavigationAware
    {
        /// <summary>
        /// Stays null when the licence check fails, which is why OnNavigatedTo checks it before
        /// use.
        /// </summary>
        private readonly IRecoverViewModel _vm;


        public CheckAndRepair(IRecoverViewModel vm)
        {
            if(SecureAction.IsFeatureAllowed(StatusManagement.GetLicenseStatus(vm).Features, 20))
            {
                _vm = vm;
                this.DataContext = vm;

                //Languages
                this.SetCulture(LanguagesManager.GetCulture(ConfigurationData.CFG.AppSettings.Settings.DefaultLanguage));

                InitializeComponent();
            }
            else
            {
                SecureAction.ShowRegistrationOnly(this, false);
            }
        }


        #region Event handlers

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (_vm != null)
                _vm.RefreshData();
        }

        /// <summary>
        /// Returning true makes the Prism region reuse this existing instance instead of creating a
        /// new view on each navigation.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion
    }
}
