// Stand-in for Infragistics 13.2's Excel WorksheetColumn: its width (kept in pixels) and format.
namespace Infragistics.Documents.Excel
{
    public class WorksheetColumn
    {
        public WorksheetColumn(int index)
        {
            Index = index;
            CellFormat = new IWorksheetCellFormat();
        }

        public int Index { get; private set; }

        public double Width { get; private set; }

        public IWorksheetCellFormat CellFormat { get; private set; }

        public void SetWidth(double value, WorksheetColumnWidthUnit units)
        {
            Width = units == WorksheetColumnWidthUnit.Character ? value * 7 : value;
        }
    }
}
