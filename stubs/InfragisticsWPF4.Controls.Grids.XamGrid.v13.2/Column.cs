// Stand-in for Infragistics WPF 13.2's XamGrid Column: a column with a header text.
namespace Infragistics.Controls.Grids
{
    public abstract class Column : ColumnBase
    {
        public string HeaderText { get; set; }
    }
}
