// Stand-in for FastReport .NET's FastReport.Design.PageDesigner namespace (its page designers' base), which
// the report designer window names.
namespace FastReport.Design.PageDesigner
{
    public class PageDesignerBase
    {
    }
}
