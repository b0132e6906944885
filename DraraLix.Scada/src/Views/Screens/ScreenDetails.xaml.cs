/*
 * A dialog window over the same IScreensViewModel type that ScreenConfig uses. Save and Cancel set
 * DialogResult for the caller, and pressing the left mouse button on the window drags it. Its file
 * picker runs the same checks as ScreenConfig's before handing the chosen names to
 * LogicsViewModel.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using DraraLix.Common;
using DraraLix.Resources;
using DraraLix.Scada.Interfaces;

namespace DraraLix.Scada.Views.Screens
{
    /// <summary>
    /// Interaction logic for ScreenDetails.xaml
    /// </summary>
    public partial class ScreenDetails : Window
    {

        #region Private Properties

        private readonly IScreensViewModel _vm;
        #endregion

        #region Constructor

        public ScreenDetails(IScreensViewModel vm)
        {
            // Language is set before InitializeComponent so the created elements use the current
            // culture instead of WPF's en-US default.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            _vm = vm;
            DataContext = vm;
            InitializeComponent();

            SetHelpKeyword("HID_ScreenDetails");
        }
        #endregion

        #region Events

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and becomes the return value of ShowDialog.
            // WPF only allows this when the window was opened with ShowDialog.
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, which this handler's event
            // guarantees.
            DragMove();
        }


        private void SetHelpKeyword(string keyword)
        {
            HelperLib.SetHelpKeyword(this, keyword);
        }

        #region For Files

        private void btnShowFiles_Click(object sender, RoutedEventArgs e)
        {
            var opf = new Microsoft.Win32.OpenFileDialog {Multiselect = true, CheckFileExists = false};
            opf.Title = "Select files";
            var result = opf.ShowDialog();

            // Cancelling or closing the dialog yields false or null, so nothing is checked or
            // added.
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
            // The size check covers every chosen name before anything is added, so one oversized
            // file rejects the whole selection.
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
