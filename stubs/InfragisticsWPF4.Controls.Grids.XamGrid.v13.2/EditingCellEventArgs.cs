// Stand-in for Infragistics WPF 13.2's XamGrid EditingCellEventArgs: the cell entering edit mode and its editor.
using System;
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class EditingCellEventArgs : EventArgs
    {
        public Cell Cell { get; set; }

        public FrameworkElement Editor { get; set; }
    }
}
