// Stand-in for Infragistics WPF 13.2's XamGrid RowSelectorSettings: whether the row selectors show.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class RowSelectorSettings : DependencyObject
    {
        public Visibility Visibility { get; set; }
    }
}
