// Stand-in for Infragistics 13.2's Excel ExcelDefaultableBoolean.
namespace Infragistics.Documents.Excel
{
    public enum ExcelDefaultableBoolean { Default, True, False }
}
