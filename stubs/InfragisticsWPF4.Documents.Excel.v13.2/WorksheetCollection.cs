// Stand-in for Infragistics' Excel WorksheetCollection: the workbook's worksheets, added by name.
using System.Collections.ObjectModel;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCollection : Collection<Worksheet>
    {
        public Worksheet Add(string name)
        {
            var worksheet = new Worksheet(name);
            Add(worksheet);
            return worksheet;
        }
    }
}
