// Stand-in for Infragistics 13.2's Excel WorkbookFormat: the file format a workbook is written in.
namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat { Excel97To2003, Excel2007 }
}
