// Stand-in for Infragistics 13.2's Excel HorizontalCellAlignment.
namespace Infragistics.Documents.Excel
{
    public enum HorizontalCellAlignment { Default, General, Left, Center, Right }
}
