// Stand-in for Infragistics' Excel WorksheetCell: a value and its format.
namespace Infragistics.Documents.Excel
{
    public class WorksheetCell
    {
        public WorksheetCell(int columnIndex)
        {
            ColumnIndex = columnIndex;
            CellFormat = new CellFormat();
        }

        public int ColumnIndex { get; private set; }
        public object Value { get; set; }
        public CellFormat CellFormat { get; private set; }
    }
}
