// Stand-in for Infragistics 13.2's Excel WorksheetColumnWidthUnit.
namespace Infragistics.Documents.Excel
{
    public enum WorksheetColumnWidthUnit { Character, Pixel }
}
