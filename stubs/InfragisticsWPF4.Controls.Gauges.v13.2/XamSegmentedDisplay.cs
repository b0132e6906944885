// Stand-in for Infragistics WPF 13.2's XamSegmentedDisplay: a plain control holding the text, digit count and
// segment brush of a seven-segment display; it draws nothing.
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Gauges
{
    public class XamSegmentedDisplay : Control
    {
        public string Text { get; set; }
        public int Digits { get; set; }
        public Brush FillBrush { get; set; }
    }
}
