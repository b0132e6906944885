// Stand-in for Infragistics WPF 13.2's StartupPosition (Infragistics.Controls.Interactions): where a dialog window opens.
namespace Infragistics.Controls.Interactions
{
    public enum StartupPosition
    {
        Center,
        Manual
    }
}
