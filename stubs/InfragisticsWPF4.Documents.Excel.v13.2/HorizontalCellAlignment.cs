// Stand-in for Infragistics' Excel HorizontalCellAlignment.
namespace Infragistics.Documents.Excel
{
    public enum HorizontalCellAlignment
    {
        Default,
        General,
        Left,
        Center,
        Right
    }
}
