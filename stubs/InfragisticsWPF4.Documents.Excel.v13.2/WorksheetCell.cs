// Stand-in for Infragistics 13.2's Excel WorksheetCell.
namespace Infragistics.Documents.Excel
{
    public class WorksheetCell
    {
        public WorksheetCell(int columnIndex)
        {
            ColumnIndex = columnIndex;
            CellFormat = new IWorksheetCellFormat();
        }

        public int ColumnIndex { get; private set; }

        public object Value { get; set; }

        public IWorksheetCellFormat CellFormat { get; private set; }
    }
}
