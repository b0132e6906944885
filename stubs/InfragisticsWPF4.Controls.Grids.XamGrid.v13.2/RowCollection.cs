// Stand-in for Infragistics WPF 13.2's RowCollection (Infragistics.Controls.Grids): the grid's rows, one per item.
using System.Collections;
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Grids
{
    public class RowCollection : Collection<Row>
    {
        public RowCollection(IEnumerable items)
        {
            if (items != null)
                foreach (var item in items)
                    Add(new Row(item));
        }
    }
}
