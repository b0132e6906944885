// Stand-in for WPFSpark's ToggleSwitch: a toggle button with the checked/unchecked texts and fills the client
// sets; it keeps the toggle button's checking and Click.
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace WPFSpark
{
    public class ToggleSwitch : ToggleButton
    {
        public object CheckedText { get; set; }
        public object UncheckedText { get; set; }
        public Brush ActiveFill { get; set; }
        public Brush InactiveFill { get; set; }
    }
}
