using System.Windows.Media;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// Names and colours the switch control shares with the other screen elements: the drag and
    /// drop format the elements use, the parameter holding the reading timeout and the selection
    /// colour.
    /// </summary>
    internal static class Constants
    {
        public const string DragDropElementFormat = "DragDropElement";
        public const string PARAMETER_NAME_POLL_RATE = "RecordedValueTimeout";
        public static readonly Color COLOR_SCREEN_SELECTED = Colors.LightBlue;
    }
}
