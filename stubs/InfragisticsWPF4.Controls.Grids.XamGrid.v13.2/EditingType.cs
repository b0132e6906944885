// Stand-in for Infragistics WPF 13.2's XamGrid EditingType.
namespace Infragistics.Controls.Grids
{
    public enum EditingType
    {
        None,
        Cell,
        Row,
        Hover
    }
}
