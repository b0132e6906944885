/*
 * Code-behind for the email action line details control: it applies the configured default
 * language culture, builds its XAML, binds to the shared actions view model, and exposes its OK
 * and Cancel buttons as properties.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DraraLix.Actions.Interfaces;
using DraraLix.DataLayer.Actions;
using DraraLix.Resources.Localization;
using DraraLix.DataLayer;

namespace DraraLix.Actions.Views.Actions
{
    /// <summary>
    /// Interaction logic for ActionLineDetailsEmail.xaml
    /// </summary>
    public partial class ActionLineDetailsEmail : UserControl, IActionLineDetails
    {

        /// <summary>
        /// The culture is applied before InitializeComponent, so it is already in place when the
        /// XAML elements are created.
        /// </summary>
        public ActionLineDetailsEmail(IActionsViewModel vm)
        {
            //Languages
            this.SetCulture(LanguagesManager.GetCulture(ConfigurationData.CFG.AppSettings.Settings.DefaultLanguage));

            this.InitializeComponent();

            // DataContext is set after InitializeComponent, so the XAML bindings resolve against
            // the supplied view model.
            this.DataContext = vm;
        }

        #region Accesors
        /// <summary>
        /// Gives a host access to the btnOk element so that it can attach its own handlers.
        /// </summary>
        public Button OkButton
        {
            get { return btnOk; }
        }

        public Button CancelButton
        {
            get { return btnCancel; }
        }
        #endregion

        #region Events
        public void btnSave_Click(object sender, RoutedEventArgs e)
        {
        }

        public void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }


        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }


        #endregion

    }
}
