// Stand-in for Infragistics WPF 13.2's MenuItemPosition: where a menu item's submenu opens.
namespace Infragistics.Controls.Menus
{
    public enum MenuItemPosition
    {
        Auto,
        Bottom,
        Right,
        Left,
        Top
    }
}
