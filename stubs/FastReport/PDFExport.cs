// Stand-in for FastReport .NET's FastReport.Export.Pdf.PDFExport: the PDF export filter (no renderer).
namespace FastReport.Export.Pdf
{
    public class PDFExport : ExportBase
    {
    }
}
