// Stand-in for Infragistics' Excel CellFill: a cell's fill.
namespace Infragistics.Documents.Excel
{
    public abstract class CellFill
    {
    }
}
