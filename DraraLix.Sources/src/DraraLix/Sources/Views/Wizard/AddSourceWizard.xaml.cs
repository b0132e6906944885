/*
 * Code-behind for a wizard window that adds a source. The constructor clears the view model's
 * source, marks it for editing, loads devices and subscribes Finish to the CloseAddSourceWizard
 * event. When that event fires, Finish writes a PQDIF file for any source the view model holds,
 * stores that source in Tag, unsubscribes and closes the dialog. The remaining handlers toggle
 * grid selections, pick an archive folder and copy a hostname.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Controls.Grids;
using Infragistics.Windows.Controls;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Events;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.Sources.Interfaces;

namespace DraraLix.Sources.Views.Wizard
{
    /// <summary>
    /// Interaction logic for AddSourceWizard.xaml
    /// </summary>
    public partial class AddSourceWizard
    {
        public AddSourceWizard(IAddSourceWizardViewModel vm, IEventAggregator ag)
        {
            _vm = vm;
            _ag = ag;
            // The resource is registered before InitializeComponent so that XAML referring to the
            // "ViewModel" key can resolve it when the markup loads.
            Resources["ViewModel"] = _vm;
            DataContext = vm;
            _vm.Source = null;
            _vm.IsEdit = true;
            _vm.LoadDevices();
            InitializeComponent();
            ag.GetEvent<CloseAddSourceWizard>().Subscribe(Finish);
        }

        private readonly IAddSourceWizardViewModel _vm;
        private readonly IEventAggregator _ag;

        public DraraLix.DataLayer.DataClasses.Group Group { get; set; }

        public DraraLix.DataLayer.Helpers.Device Device { get; set; }

        /// <summary>
        /// Tag carries the created source back to the caller, and it stays unset when the view
        /// model holds no source.
        /// </summary>
        private void Finish(object ignore)
        {
            if (_vm != null)
            {
                if (_vm.Source != null)
                {
                    PqdifServices.CreatePqdifFile(_vm.Source, DataContext);
                    Tag = _vm.Source;
                }
            }

            // Unsubscribing stops later CloseAddSourceWizard events from reaching a window that
            // has already closed.
            _ag.GetEvent<CloseAddSourceWizard>().Unsubscribe(Finish);
            try
            {
                // Setting DialogResult throws when the window was not opened with ShowDialog, and
                // the empty catch lets Finish end quietly in that case.
                DialogResult = true;
            }
            catch
            {
            }

        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void GrdGroups_OnCellClicked(object sender, CellClickedEventArgs e)
        {
            Debug.WriteLine(e.Cell.Value, null);
            // Only a click in the "IsSelected" column flips the flag, and it flips the flag on the
            // grid's active item rather than on the clicked cell's row.
            if (e.Cell.Column.Key.Equals("IsSelected"))
            {
                var group = grdGroups.ActiveItem as RegisterGroup;
                if (null != group)
                {
                    group.IsSelected = !group.IsSelected;
                }
            }
        }

        private void GrdRegisters_OnCellClicked(object sender, CellClickedEventArgs e)
        {
            Debug.WriteLine(e.Cell.Value, null);
            if (e.Cell.Column.Key.Equals("IsSelected"))
            {
                var register = grdRegisters.ActiveItem as Register;
                if (null != register)
                {
                    register.IsSelected = !register.IsSelected;
                }
            }
        }

        private void btnSelectArchiveDir_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            if(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _vm.Source.ArchiveDir = dialog.SelectedPath;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Hostname is filled from the PQDIF hostname only when the PQDIF hostname has text and
            // Hostname is still blank, so a value the user typed is never overwritten.
            if (!string.IsNullOrWhiteSpace(txtPqdifHostname.Text) && string.IsNullOrWhiteSpace(txtHostname.Text))
            {
                txtHostname.Text = txtPqdifHostname.Text;
            }
        }
    }
}
