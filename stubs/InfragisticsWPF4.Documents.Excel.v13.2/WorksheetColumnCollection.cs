// Stand-in for Infragistics 13.2's Excel WorksheetColumnCollection: a column is made the first time it is asked for.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetColumnCollection : IEnumerable<WorksheetColumn>
    {
        private readonly SortedDictionary<int, WorksheetColumn> _columns = new SortedDictionary<int, WorksheetColumn>();

        public WorksheetColumn this[int index]
        {
            get
            {
                WorksheetColumn column;
                if (!_columns.TryGetValue(index, out column))
                    _columns[index] = column = new WorksheetColumn(index);
                return column;
            }
        }

        public IEnumerator<WorksheetColumn> GetEnumerator() { return _columns.Values.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
