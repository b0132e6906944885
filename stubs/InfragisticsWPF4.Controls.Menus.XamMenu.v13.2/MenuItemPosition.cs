// Stand-in for Infragistics WPF 13.2's MenuItemPosition (Infragistics.Controls.Menus): where a submenu opens.
namespace Infragistics.Controls.Menus
{
    public enum MenuItemPosition
    {
        Auto,
        Bottom,
        Right,
        Top,
        Left
    }
}
