// Stand-in for Infragistics WPF 13.2's XamMultiColumnComboEditor (Infragistics.Controls.Editors): a plain WPF ComboBox.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Editors")]

namespace Infragistics.Controls.Editors
{
    public class XamMultiColumnComboEditor : ComboBox
    {
    }
}
