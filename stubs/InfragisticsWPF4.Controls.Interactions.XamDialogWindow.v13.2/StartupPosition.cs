// Stand-in for Infragistics WPF 13.2's StartupPosition: where a XamDialogWindow first shows.
namespace Infragistics.Controls.Interactions
{
    public enum StartupPosition
    {
        Center,
        Manual
    }
}
