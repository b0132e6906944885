// Stand-in for Infragistics' Excel Worksheet: a named sheet with rows and columns made on first use.
namespace Infragistics.Documents.Excel
{
    public class Worksheet
    {
        public Worksheet(string name)
        {
            Name = name;
            Rows = new WorksheetRowCollection();
            Columns = new WorksheetColumnCollection();
        }

        public string Name { get; private set; }
        public WorksheetRowCollection Rows { get; private set; }
        public WorksheetColumnCollection Columns { get; private set; }
    }
}
