// Stand-in for Infragistics 13.2's Excel IWorksheetCellFormat (kept as a class here): fill, alignment and font.
namespace Infragistics.Documents.Excel
{
    public class IWorksheetCellFormat
    {
        public IWorksheetCellFormat()
        {
            Font = new IWorkbookFont();
        }

        public CellFillPattern Fill { get; set; }

        public HorizontalCellAlignment Alignment { get; set; }

        public IWorkbookFont Font { get; private set; }
    }
}
