// Stand-in for Infragistics' Excel cell format: fill, alignment and font.
namespace Infragistics.Documents.Excel
{
    public class CellFormat
    {
        public CellFormat()
        {
            Font = new WorkbookFont();
        }

        public CellFill Fill { get; set; }
        public HorizontalCellAlignment Alignment { get; set; }
        public WorkbookFont Font { get; private set; }
    }
}
