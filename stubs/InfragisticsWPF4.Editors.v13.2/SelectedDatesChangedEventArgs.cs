// Stand-in for Infragistics WPF 13.2's SelectedDatesChangedEventArgs (Infragistics.Windows.Editors.Events).
using System;

namespace Infragistics.Windows.Editors.Events
{
    public class SelectedDatesChangedEventArgs : EventArgs
    {
    }
}
