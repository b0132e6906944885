/*
 * Code-behind for a dialog window bound to the actions view model. Save sets DialogResult to true
 * and Cancel sets it to false, which closes a window opened with ShowDialog. Pressing the left
 * mouse button anywhere on the window drags it. Each handler logs a failure with its context and
 * rethrows.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using App.Core;
using DraraLix.Actions.Interfaces;

namespace DraraLix.Actions.Views.Actions
{
    public partial class ActionDetails : Window
    {
        #region CONSTRUCTORS


        public ActionDetails(IActionsViewModel vm)
        {
            // Set before InitializeComponent so that bindings built from the XAML format numbers
            // and dates with the user's culture instead of the WPF default of en-US.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);

            InitializeComponent();
            DataContext = vm;
        }

        #endregion


        #region ACTION HANDLERS

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = true;
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DialogResult = false;
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch (System.Exception ex)
            {
                ExceptionLogger.Process(ex, this, sender, e);
                throw;
            }

        }

        #endregion
    }
}
