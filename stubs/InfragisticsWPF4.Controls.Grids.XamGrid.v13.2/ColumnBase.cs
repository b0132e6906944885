// Stand-in for Infragistics WPF 13.2's XamGrid ColumnBase: a column named by the property (Key) it shows.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public abstract class ColumnBase : DependencyObject
    {
        public string Key { get; set; }
    }
}
