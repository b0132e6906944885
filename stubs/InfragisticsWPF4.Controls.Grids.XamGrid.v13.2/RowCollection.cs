// Stand-in for Infragistics WPF 13.2's XamGrid RowCollection.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class RowCollection : Collection<Row>
    {
    }
}
