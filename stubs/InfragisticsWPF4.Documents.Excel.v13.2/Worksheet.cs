// Stand-in for Infragistics 13.2's Excel Worksheet: rows and columns made as they are first used.
namespace Infragistics.Documents.Excel
{
    public class Worksheet
    {
        private readonly WorksheetRowCollection _rows = new WorksheetRowCollection();
        private readonly WorksheetColumnCollection _columns = new WorksheetColumnCollection();

        public Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public WorksheetRowCollection Rows { get { return _rows; } }

        public WorksheetColumnCollection Columns { get { return _columns; } }
    }
}
