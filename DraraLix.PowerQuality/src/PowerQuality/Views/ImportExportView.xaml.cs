using System.Linq;
using System.Windows.Controls;
using DraraLix.PowerQuality.ViewModels;

namespace DraraLix.PowerQuality.Views
{
    /// <summary>
    /// Import, export and delete of a source's PQDIF files; the list's selection goes to the view model.
    /// </summary>
    public partial class ImportExportView : UserControl
    {
        private readonly IImportExportViewModel _vm;

        public ImportExportView(IImportExportViewModel vm)
        {
            _vm = vm;
            DataContext = vm;
            InitializeComponent();
        }

        private void lstPqdifFiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm.SelectedPqdifFilesChangedCommand.Execute(lstPqdifFiles.SelectedItems.Cast<object>().ToList());
        }
    }
}
