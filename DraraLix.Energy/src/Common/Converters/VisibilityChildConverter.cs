using System.Windows;

namespace DraraLix.Common.Converters
{
    /// <summary>
    /// Keeps, on a menu item, the view model that owns it (ParentObject), for the item's bindings.
    /// </summary>
    internal static class VisibilityChildConverter
    {
        public static readonly DependencyProperty ParentObjectProperty =
            DependencyProperty.RegisterAttached("ParentObject", typeof(object), typeof(VisibilityChildConverter), new PropertyMetadata(null));

        public static void SetParentObject(DependencyObject element, object value)
        {
            element.SetValue(ParentObjectProperty, value);
        }
    }
}
