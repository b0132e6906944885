// Stand-in for Infragistics' Excel ExcelDefaultableBoolean.
namespace Infragistics.Documents.Excel
{
    public enum ExcelDefaultableBoolean
    {
        Default,
        True,
        False
    }
}
