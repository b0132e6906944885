// Stand-in for Infragistics WPF 13.2's XamGrid Column: a column.
namespace Infragistics.Controls.Grids
{
    public abstract class Column : ColumnBase
    {
    }
}
