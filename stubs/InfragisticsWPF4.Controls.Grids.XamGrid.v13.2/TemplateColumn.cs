// Stand-in for Infragistics WPF 13.2's XamGrid TemplateColumn: a column shown and edited through templates.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class TemplateColumn : Column
    {
        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate EditorTemplate { get; set; }
    }
}
