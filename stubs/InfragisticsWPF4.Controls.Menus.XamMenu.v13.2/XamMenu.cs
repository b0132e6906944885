// Stand-in for Infragistics WPF 13.2's XamMenu assembly (Infragistics.Controls.Menus): a plain menu item,
// a header over a list of items; it draws nothing of its own.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
    public class XamMenuItem : HeaderedItemsControl
    {
    }
}
