// Stand-in for Infragistics WPF 13.2's XamGrid SelectionSettings: the rows selected in the grid.
namespace Infragistics.Controls.Grids
{
    public class SelectionSettings
    {
        public SelectionSettings()
        {
            SelectedRows = new SelectedRowsCollection();
        }

        public SelectedRowsCollection SelectedRows { get; private set; }
    }
}
