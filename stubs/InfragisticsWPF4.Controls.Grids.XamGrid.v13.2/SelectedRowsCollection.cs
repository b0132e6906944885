// Stand-in for Infragistics WPF 13.2's Infragistics.Controls.Grids.SelectedRowsCollection: the rows a XamGrid
// has selected, in selection order.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class SelectedRowsCollection : Collection<Row>
    {
    }
}
