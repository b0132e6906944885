/*
 * Hosts the screen settings grid and binds it to the IScreensViewModel passed to the constructor,
 * which is also its DataContext. Grid click, edit and validation events each pass the affected row
 * to HelperLib.GridHelper.ClickOnEdit. A change of active cell also reports the current row to the
 * view model's SelectedScreenChanged command. The file button opens a multi-select dialog and
 * checks the view model, its LogicsViewModel and the file sizes before handing the chosen names to
 * LogicsViewModel.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DraraLix.Resources;
using DraraLix.Scada.Interfaces;
using System.Windows.Controls.Primitives;
using Infragistics.Controls.Grids;

namespace DraraLix.Scada.Views.Screens
{
    /// <summary>
    /// Interaction logic for ScreenConfig.xaml
    /// </summary>
    public partial class ScreenConfig : UserControl
    {
        #region Private Properties

        private readonly IScreensViewModel _vm;

        #endregion


        #region Constructkor

        public ScreenConfig(IScreensViewModel vm)
        {
                _vm = vm;
                this.DataContext = vm;
                // WPF defaults Language to en-US whatever the system culture, so it is set before
                // InitializeComponent to let the created elements format numbers and dates in the
                // current culture.
                Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
                InitializeComponent();
                HelperLib.SetHelpKeyword(this, "HID_ScreenConfig");
                HelperLib.SetTooltip(txtTitle, LocalResource.LOC_Scada_SmartScreenSettings);
        }
        #endregion

        #region Events

        #region Grid Events

        private void xwgMain_CellEditingValidationFailed(object sender, CellValidationErrorEventArgs e)
        {
            // Unlike the other grid handlers, this passes the validation message text instead of
            // null.
            HelperLib.GridHelper.ClickOnEdit(e.Cell.Row, e.ValidationError.ErrorContent.ToString());
        }

        private void xwgMain_CellEnteredEditMode(object sender, EditingCellEventArgs e)
        {
            HelperLib.GridHelper.ClickOnEdit(e.Cell.Row, null);
        }

        private void xwgMain_CellClicked(object sender, CellClickedEventArgs e)
        {
            HelperLib.GridHelper.ClickOnEdit(e.Cell.Row, null);
        }

        /// <summary>
        /// ActiveCell and its Row can each be null here, so both are checked before the row is
        /// used. The active row is the selected screen; without one the selection is cleared.
        /// </summary>
        private void xwgMain_ActiveCellChanged(object sender, EventArgs e)
        {
            // A new collection is built on each call, so the command always gets one: it holds the
            // active row if there is one and is empty otherwise.
            var selectedRows = new SelectedRowsCollection();
            if (xwgMain.ActiveCell != null)
                if (xwgMain.ActiveCell.Row != null)
                {
                    HelperLib.GridHelper.ClickOnEdit(xwgMain.ActiveCell.Row, null);
                    selectedRows.Add(xwgMain.ActiveCell.Row);
                }
            _vm.SelectedScreenChanged.Execute(selectedRows);
        }

        #endregion

        #region For Files

        private void btn_Click(object sender, EventArgs e)
        {
            // With CheckFileExists off, the dialog also accepts typed names of files that are not
            // on disk.
            var opf = new Microsoft.Win32.OpenFileDialog {Multiselect = true, CheckFileExists = false};
            opf.Title = "Select files";
            var result = opf.ShowDialog();

            // ShowDialog returns a nullable bool, so a cancelled or closed dialog (false or null)
            // stops here before any check runs.
            if (result != true) return;
            if (_vm == null)
            {
                MessageBox.Show(LocalResource.LOC_Scada_NoExist);
                return;
            }
            //logicsViewModel doesnt exist
            if (_vm.LogicsViewModel == null)
            {
                MessageBox.Show(LocalResource.LOC_Scada_LogicDeleted);
                return;
            }
            // All names are checked before any is added, so a single oversized file rejects the
            // whole selection.
            if (HelperLib.HasAnyFileExceedMaxSize(opf.FileNames))
            {
                MessageBox.Show(LocalResource.LOC_Scada_Size2MG);
                return;
            }
            _vm.LogicsViewModel.AddLogicFiles(opf.FileNames);
            _vm.LogicsViewModel.RemovedLogicFiles(opf.FileNames.AsEnumerable().ToList());
        }
        #endregion

        #endregion

    }
}
