// Stand-in for the Xceed WPF Toolkit's ItemsSourceAttribute: names the IItemsSource type offering a property's values.
using System;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    public class ItemsSourceAttribute : Attribute
    {
        public ItemsSourceAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; set; }
    }
}
