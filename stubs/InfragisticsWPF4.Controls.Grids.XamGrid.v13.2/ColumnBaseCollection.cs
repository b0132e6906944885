// Stand-in for Infragistics WPF 13.2's XamGrid ColumnBaseCollection.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class ColumnBaseCollection : ObservableCollection<ColumnBase>
    {
    }
}
