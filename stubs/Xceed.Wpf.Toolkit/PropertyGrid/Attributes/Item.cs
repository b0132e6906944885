// Stand-in for the Xceed WPF Toolkit's Item: one offered value and the text shown for it.
namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    public class Item
    {
        public string DisplayName { get; set; }
        public object Value { get; set; }
    }
}
