// Stand-in for Infragistics WPF 13.2's XamTabControl (Infragistics.Windows.Controls): a plain TabControl.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Windows", "Infragistics.Windows.Controls")]

namespace Infragistics.Windows.Controls
{
    public class XamTabControl : TabControl
    {
    }
}
