// Stand-in for Infragistics' Excel WorksheetColumnCollection: a column is made the first time its index is read.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
    public class WorksheetColumnCollection
    {
        private readonly Dictionary<int, WorksheetColumn> _columns = new Dictionary<int, WorksheetColumn>();

        public WorksheetColumn this[int index]
        {
            get
            {
                WorksheetColumn column;
                if (!_columns.TryGetValue(index, out column))
                    _columns[index] = column = new WorksheetColumn();
                return column;
            }
        }

        /// <summary>The widths set, in characters, by column index.</summary>
        internal Dictionary<int, double> Widths
        {
            get
            {
                var widths = new Dictionary<int, double>();
                foreach (var column in _columns)
                    if (column.Value.Width > 0)
                        widths[column.Key] = column.Value.Width;
                return widths;
            }
        }
    }
}
