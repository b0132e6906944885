// Stand-in for the Xceed WPF Toolkit's PropertyGrid: a plain control holding the edited object and the
// property definitions that name which of its properties are listed; it draws no editors.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyGrid : Control
    {
        public static readonly DependencyProperty SelectedObjectProperty =
            DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid));

        public static readonly DependencyProperty PropertyDefinitionsProperty =
            DependencyProperty.Register("PropertyDefinitions", typeof(PropertyDefinitionCollection), typeof(PropertyGrid));

        public object SelectedObject
        {
            get { return GetValue(SelectedObjectProperty); }
            set { SetValue(SelectedObjectProperty, value); }
        }

        public PropertyDefinitionCollection PropertyDefinitions
        {
            get { return (PropertyDefinitionCollection)GetValue(PropertyDefinitionsProperty); }
            set { SetValue(PropertyDefinitionsProperty, value); }
        }
    }
}
