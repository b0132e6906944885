// Stand-in for Infragistics WPF 13.2's XamMenu assembly (Infragistics.Controls.Menus): a plain menu item,
// a header over a list of items; it draws nothing of its own.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
    public class XamMenuItem : HeaderedItemsControl
    {
        public static readonly System.Windows.DependencyProperty IconProperty =
            System.Windows.DependencyProperty.Register("Icon", typeof(object), typeof(XamMenuItem));

        public static readonly System.Windows.DependencyProperty CommandProperty =
            System.Windows.DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(XamMenuItem));

        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>Whether the item is shown: Visible or Collapsed.</summary>
        public new bool IsVisible
        {
            get { return Visibility == System.Windows.Visibility.Visible; }
            set { Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        public object CommandParameter { get; set; }
    }
}

namespace Infragistics.Controls.Menus
{
    /// <summary>The menu bar: an items control over its menu items.</summary>
    public class XamMenu : ItemsControl
    {
    }
}
