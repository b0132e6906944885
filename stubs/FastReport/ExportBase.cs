// Stand-in for FastReport .NET's FastReport.Export.ExportBase: the base of the report export filters.
namespace FastReport.Export
{
    public class ExportBase
    {
    }
}
