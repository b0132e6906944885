// Stand-in for Infragistics' Excel font: whether it is bold.
namespace Infragistics.Documents.Excel
{
    public class WorkbookFont
    {
        public ExcelDefaultableBoolean Bold { get; set; }
    }
}
