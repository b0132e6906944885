// Stand-in for Infragistics WPF 13.2's Cell (Infragistics.Controls.Grids): a grid cell and the control that shows it.
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
    public class Cell
    {
        public Row Row { get; set; }

        public Control Control { get; set; }
    }
}
