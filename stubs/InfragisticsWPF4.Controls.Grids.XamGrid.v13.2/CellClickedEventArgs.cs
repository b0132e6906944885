// Stand-in for Infragistics WPF 13.2's XamGrid CellClickedEventArgs.
using System;

namespace Infragistics.Controls.Grids
{
    public class CellClickedEventArgs : EventArgs
    {
        public Cell Cell { get; set; }
    }
}
