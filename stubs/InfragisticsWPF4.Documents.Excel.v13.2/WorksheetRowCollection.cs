// Stand-in for Infragistics' Excel WorksheetRowCollection: a row is made the first time its index is read.
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Documents.Excel
{
    public class WorksheetRowCollection
    {
        private readonly Dictionary<int, WorksheetRow> _rows = new Dictionary<int, WorksheetRow>();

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

        internal IEnumerable<WorksheetRow> InOrder()
        {
            return _rows.Values.OrderBy(r => r.Index);
        }
    }
}
