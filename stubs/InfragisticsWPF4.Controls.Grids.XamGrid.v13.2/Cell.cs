// Stand-in for Infragistics WPF 13.2's XamGrid Cell: a row's value under a column.
namespace Infragistics.Controls.Grids
{
    public class Cell
    {
        public Cell(Row row, object value)
        {
            Row = row;
            Value = value;
        }

        public Row Row { get; private set; }

        public Column Column { get; set; }

        /// <summary>The control that shows the cell.</summary>
        public System.Windows.Controls.Control Control { get; set; }

        public object Value { get; set; }
    }
}
