// Stand-in for Infragistics WPF 13.2's CellValidationErrorEventArgs (Infragistics.Controls.Grids): a cell whose edit failed validation.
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
