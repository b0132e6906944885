// Stand-in for Infragistics' Excel WorksheetColumnWidthUnit.
namespace Infragistics.Documents.Excel
{
    public enum WorksheetColumnWidthUnit
    {
        Character,
        Pixel
    }
}
