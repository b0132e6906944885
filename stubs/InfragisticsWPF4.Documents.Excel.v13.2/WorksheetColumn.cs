// Stand-in for Infragistics' Excel WorksheetColumn: its width and format.
namespace Infragistics.Documents.Excel
{
    public class WorksheetColumn
    {
        public WorksheetColumn()
        {
            CellFormat = new CellFormat();
        }

        public CellFormat CellFormat { get; private set; }

        internal double Width { get; private set; }

        /// <summary>Pixels become characters of about 7 pixels, as Excel counts the default font.</summary>
        public void SetWidth(double value, WorksheetColumnWidthUnit units)
        {
            Width = units == WorksheetColumnWidthUnit.Pixel ? value / 7.0 : value;
        }
    }
}
