// Stand-in for Infragistics WPF 13.2's XamGrid ColumnBaseCollection: the grid's columns, also by key.
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Controls.Grids
{
    public class ColumnBaseCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string key] { get { return this.FirstOrDefault(c => c.Key == key); } }
    }
}
