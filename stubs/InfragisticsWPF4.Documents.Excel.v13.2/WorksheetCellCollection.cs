// Stand-in for Infragistics 13.2's Excel WorksheetCellCollection: a cell is made the first time it is asked for.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCellCollection : IEnumerable<WorksheetCell>
    {
        private readonly SortedDictionary<int, WorksheetCell> _cells = new SortedDictionary<int, WorksheetCell>();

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

        public IEnumerator<WorksheetCell> GetEnumerator() { return _cells.Values.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
