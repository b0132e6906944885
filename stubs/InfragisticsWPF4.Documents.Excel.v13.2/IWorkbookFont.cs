// Stand-in for Infragistics 13.2's Excel IWorkbookFont (kept as a class here).
namespace Infragistics.Documents.Excel
{
    public class IWorkbookFont
    {
        public ExcelDefaultableBoolean Bold { get; set; }
    }
}
