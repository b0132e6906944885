// Stand-in for Infragistics WPF 13.2's XamComboEditor (Infragistics.Controls.Editors): a plain WPF combo box
// (items, display path, selected value, drop-down closed).
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Editors")]

namespace Infragistics.Controls.Editors
{
    public class XamComboEditor : ComboBox
    {
    }
}
