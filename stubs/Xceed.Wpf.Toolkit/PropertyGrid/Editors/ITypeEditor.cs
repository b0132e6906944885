// Stand-in for the Xceed WPF Toolkit's ITypeEditor: a property grid editor makes the element editing one item.
using System.Windows;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
    public interface ITypeEditor
    {
        FrameworkElement ResolveEditor(PropertyItem propertyItem);
    }
}
