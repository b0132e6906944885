// Stand-in for Infragistics WPF 13.2's XamGrid EditingCellEventArgs.
using System;

namespace Infragistics.Controls.Grids
{
    public class EditingCellEventArgs : EventArgs
    {
        public Cell Cell { get; set; }
    }
}
