// Stand-in for Infragistics WPF 13.2's XamMenu assembly (Infragistics.Controls.Menus): a plain menu item,
// a header over a list of items; it draws nothing of its own.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls.Menus
{
    public class XamMenuItem : HeaderedItemsControl
    {
        public object Icon { get; set; }

        public System.Windows.Input.ICommand Command { get; set; }

        public static readonly System.Windows.DependencyProperty CommandParameterProperty =
            System.Windows.DependencyProperty.Register("CommandParameter", typeof(object), typeof(XamMenuItem));

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public bool IsDefault { get; set; }

        public string InputGestureText { get; set; }

        public MenuItemPosition SubmenuPreferredLocation { get; set; }
    }
}
