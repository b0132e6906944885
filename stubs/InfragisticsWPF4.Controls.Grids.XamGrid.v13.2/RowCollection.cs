// Stand-in for Infragistics WPF 13.2's XamGrid RowCollection: one row per item, one cell per column of the item's
// property named by the column's Key (all public properties when the grid has no columns).
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Controls.Grids
{
    public class RowCollection : Collection<Row>
    {
        internal void Fill(IEnumerable items, IList<ColumnBase> columns)
        {
            Clear();
            if (items == null) return;
            foreach (var item in items)
            {
                var row = new Row(Count, item);
                var keys = columns.Count > 0
                    ? columns.Select(c => c.Key)
                    : item.GetType().GetProperties().Select(p => p.Name);
                foreach (var key in keys)
                {
                    var property = key == null ? null : item.GetType().GetProperty(key);
                    row.Cells.Add(new Cell(row, property == null ? null : property.GetValue(item, null)));
                }
                Add(row);
            }
        }
    }
}
