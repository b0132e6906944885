// Stand-in for the Xceed WPF Toolkit's ItemCollection: the offered values, each shown by its text.
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    public class ItemCollection : List<Item>
    {
        public void Add(object value)
        {
            Add(new Item { Value = value, DisplayName = value == null ? null : value.ToString() });
        }

        public void Add(object value, string displayName)
        {
            Add(new Item { Value = value, DisplayName = displayName });
        }
    }
}
