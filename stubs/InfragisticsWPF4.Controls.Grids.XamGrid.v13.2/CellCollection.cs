// Stand-in for Infragistics WPF 13.2's XamGrid CellCollection.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class CellCollection : Collection<Cell>
    {
    }
}
