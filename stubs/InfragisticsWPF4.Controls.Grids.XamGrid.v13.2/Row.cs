// Stand-in for Infragistics WPF 13.2's XamGrid Row: one item of the grid's data with its cells.
using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class Row
    {
        private readonly List<Cell> _cells = new List<Cell>();

        public Row(int index, object data)
        {
            Index = index;
            Data = data;
        }

        public int Index { get; private set; }

        public object Data { get; private set; }

        public object DataItem { get { return Data; } }

        public bool IsSelected { get; set; }

        public Style CellStyle { get; set; }

        public IList<Cell> Cells { get { return _cells; } }
    }
}
