// Stand-in for Infragistics WPF 13.2's XamGrid RowSelectorClickedEventArgs.
using System;

namespace Infragistics.Controls.Grids
{
    public class RowSelectorClickedEventArgs : EventArgs
    {
        public Row Row { get; set; }
    }
}
