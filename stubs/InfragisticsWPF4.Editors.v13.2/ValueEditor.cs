// Stand-in for Infragistics WPF 13.2's ValueEditor (Infragistics.Windows.Editors): a control holding a bindable Value.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Editors
{
    public abstract class ValueEditor : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(ValueEditor),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
