// Stand-in for Infragistics WPF 13.2's XamGrid CellValidationErrorEventArgs: the cell and its binding's error.
using System;
using System.Windows.Controls;

namespace Infragistics.Controls.Grids
{
    public class CellValidationErrorEventArgs : EventArgs
    {
        public Cell Cell { get; set; }
        public ValidationError ValidationError { get; set; }
    }
}
