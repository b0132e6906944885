// Stand-in for Infragistics WPF 13.2's XamGrid ColumnBase: a column keyed by its item property's name.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public abstract class ColumnBase : DependencyObject
    {
        public string Key { get; set; }
        public string HeaderText { get; set; }
    }
}
