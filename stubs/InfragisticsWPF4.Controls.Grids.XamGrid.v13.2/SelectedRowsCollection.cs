// Stand-in for Infragistics WPF 13.2's XamGrid SelectedRowsCollection: the selected rows.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class SelectedRowsCollection : Collection<Row>
    {
    }
}
