// Stand-in for the Xceed WPF Toolkit's PropertyDefinitionCollection: the property grid's list of definitions.
using System.Collections.ObjectModel;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyDefinitionCollection : ObservableCollection<PropertyDefinition>
    {
    }
}
