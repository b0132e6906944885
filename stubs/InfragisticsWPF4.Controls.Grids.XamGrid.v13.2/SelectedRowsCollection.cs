// Stand-in for Infragistics WPF 13.2's SelectedRowsCollection (Infragistics.Controls.Grids): the grid's selected rows.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class SelectedRowsCollection : Collection<Row>
    {
    }
}
