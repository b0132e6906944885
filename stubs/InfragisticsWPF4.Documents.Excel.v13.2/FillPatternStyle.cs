// Stand-in for Infragistics' Excel FillPatternStyle.
namespace Infragistics.Documents.Excel
{
    public enum FillPatternStyle
    {
        None,
        Solid
    }
}
