// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain items control over its
// data; it draws nothing of its own.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Grids")]

namespace Infragistics.Controls.Grids
{
    public class XamGrid : ItemsControl
    {
    }
}
