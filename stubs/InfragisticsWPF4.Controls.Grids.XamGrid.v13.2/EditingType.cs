// Stand-in for Infragistics WPF 13.2's EditingType: no editing, a cell at a time, a row at a time, on hover.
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
