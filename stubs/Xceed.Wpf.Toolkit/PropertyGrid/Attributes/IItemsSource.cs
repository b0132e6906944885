// Stand-in for the Xceed WPF Toolkit's IItemsSource: the values a property grid offers for a property.
namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    public interface IItemsSource
    {
        ItemCollection GetValues();
    }
}
