// Stand-in for Infragistics' Excel WorksheetCellCollection: a cell is made the first time its column is read.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCellCollection
    {
        private readonly Dictionary<int, WorksheetCell> _cells = new Dictionary<int, WorksheetCell>();

        public WorksheetCell this[int index]
        {
            get
            {
                WorksheetCell cell;
                if (!_cells.TryGetValue(index, out cell))
                    _cells[index] = cell = new WorksheetCell(index);
                return cell;
            }
        }

        internal IEnumerable<WorksheetCell> InOrder()
        {
            return _cells.Values.OrderBy(c => c.ColumnIndex);
        }
    }
}
