// Stand-in for Infragistics WPF 13.2's ColumnBase (Infragistics.Controls.Grids): a column named by its Key.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public abstract class ColumnBase : DependencyObject
    {
        public string Key { get; set; }

        public string HeaderText { get; set; }
    }
}
