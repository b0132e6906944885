// Stand-in for Infragistics WPF 13.2's XamGrid SelectionSettings: the grid's selected rows.
namespace Infragistics.Controls.Grids
{
    public class SelectionSettings
    {
        private readonly SelectedRowsCollection _selectedRows = new SelectedRowsCollection();

        public SelectedRowsCollection SelectedRows { get { return _selectedRows; } }
    }
}
