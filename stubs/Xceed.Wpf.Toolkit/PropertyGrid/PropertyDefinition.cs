// Stand-in for the Xceed WPF Toolkit's PropertyDefinition: the names of the properties one definition lists.
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    public class PropertyDefinition
    {
        public PropertyDefinition()
        {
            TargetProperties = new List<object>();
        }

        public IList<object> TargetProperties { get; set; }
    }
}
