// Stand-in for Infragistics 13.2's Excel FillPatternStyle.
namespace Infragistics.Documents.Excel
{
    public enum FillPatternStyle { Default, None, Solid }
}
