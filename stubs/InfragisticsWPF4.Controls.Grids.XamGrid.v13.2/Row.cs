// Stand-in for Infragistics WPF 13.2's XamGrid Row: one item of the grid, its index and its cells.
namespace Infragistics.Controls.Grids
{
    public class Row
    {
        private readonly XamGrid _grid;

        public Row(XamGrid grid, int index, object data)
        {
            _grid = grid;
            Index = index;
            Data = data;
        }

        public int Index { get; private set; }
        public object Data { get; private set; }
        public object DataItem { get { return Data; } }

        /// <summary>One cell per column of the grid.</summary>
        public CellCollection Cells
        {
            get
            {
                var cells = new CellCollection();
                foreach (ColumnBase column in _grid.Columns)
                    cells.Add(new Cell(this, column));
                return cells;
            }
        }
    }
}
