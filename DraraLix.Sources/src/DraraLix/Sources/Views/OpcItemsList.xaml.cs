/*
 * A modal picker that lets the user choose one OPC list item from a grid bound to the sources view
 * model. Selecting a row stores that row's data object in SelectedOpcItem and turns the OK button
 * on or off, and Save, Cancel or a cell double-click set DialogResult, which ends the dialog. The
 * caller reads SelectedOpcItem after it closes.
 */
using DraraLix.Sources.Interfaces;
using Infragistics.Controls.Grids;
using Jace;
using DraraLix.Sources.ViewModels;

namespace DraraLix.Sources.Views
{
    public partial class OpcItemsList
    {
        /// <summary>
        /// Keeps the last valid selection; choosing an invalid row afterwards only disables OK and
        /// leaves this value as it was.
        /// </summary>
        public OpcListItem SelectedOpcItem { get; private set; }

        public OpcItemsList(ISourcesViewModel vm)
        {
            DataContext = vm;
            // Set before InitializeComponent so the XAML it loads can resolve keys from the
            // application-wide dictionary.
            Resources = System.Windows.Application.Current.Resources;
            InitializeComponent();
        }

        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void xwgMain_CellDoubleClicked(object sender, CellClickedEventArgs e)
        {
            // A double-click confirms just as Save does, without checking whether OK is enabled.
            btnSave_Click(sender, new System.Windows.RoutedEventArgs());                
        }

        [System.ComponentModel.Localizable(false)]
        private void xwgMain_SelectedRowsCollectionChanged(object sender,	// Selection collection changed event
            SelectionCollectionChangedEventArgs<SelectedRowsCollection> e)
        {
            // A row counts as valid only if it exists and its first cell's text is non-empty.
            if (e.NewCollection.Count > 0 && e.NewCollection[0] != null &&
                e.NewCollection[0].Cells[0].Value.ToString() != "")
            {
                SelectedOpcItem = (OpcListItem)e.NewCollection[0].Data;
                btnOk.IsEnabled = true;
            }
            else
            {
                btnOk.IsEnabled = false;
            }
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // drag window by mouse
            DragMove();
        }
    }
}
