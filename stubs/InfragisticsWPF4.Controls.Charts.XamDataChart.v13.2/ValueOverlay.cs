// Stand-in for Infragistics WPF 13.2's ValueOverlay: a line across a chart at one value of an axis; it draws nothing.
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public class ValueOverlay : Series
    {
        public Axis Axis { get; set; }

        public double Value { get; set; }

        public double Thickness { get; set; }

        public DoubleCollection StrokeDashArray { get; set; }

        public PenLineCap StrokeDashCap { get; set; }
    }
}
