// Stand-in for Infragistics WPF 13.2's XamGrid TemplateColumn: a column showing its item through a template.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class TemplateColumn : Column
    {
        public DataTemplate ItemTemplate { get; set; }
    }
}
