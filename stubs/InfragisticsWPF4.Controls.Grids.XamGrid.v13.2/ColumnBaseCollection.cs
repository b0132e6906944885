// Stand-in for Infragistics WPF 13.2's ColumnBaseCollection (Infragistics.Controls.Grids): the grid's columns, found by key.
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Controls.Grids
{
    public class ColumnBaseCollection : Collection<ColumnBase>
    {
        public ColumnBase this[string key]
        {
            get { return this.FirstOrDefault(c => c.Key == key); }
        }
    }
}
