// Stand-in for Infragistics 13.2's Excel WorksheetRowCollection: a row is made the first time it is asked for;
// rows enumerate in index order.
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetRowCollection : IEnumerable<WorksheetRow>
    {
        private readonly SortedDictionary<int, WorksheetRow> _rows = new SortedDictionary<int, WorksheetRow>();

        public WorksheetRow this[int index]
        {
            get
            {
                WorksheetRow row;
                if (!_rows.TryGetValue(index, out row))
                    _rows[index] = row = new WorksheetRow(index);
                return row;
            }
        }

        public IEnumerator<WorksheetRow> GetEnumerator() { return _rows.Values.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
