// Stand-in for Infragistics WPF 13.2's ValueOverlay series: a line at a value on an axis; it draws nothing.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public class ValueOverlay : Series
    {
        public static readonly DependencyProperty AxisProperty =
            DependencyProperty.Register("Axis", typeof(Axis), typeof(ValueOverlay));

        public Axis Axis
        {
            get { return (Axis)GetValue(AxisProperty); }
            set { SetValue(AxisProperty, value); }
        }

        public double Value { get; set; }
        public object Title { get; set; }
        public double Thickness { get; set; }
        public System.Windows.Media.DoubleCollection DashArray { get; set; }
        public System.Windows.Media.PenLineCap StartCap { get; set; }
        public System.Windows.Media.DoubleCollection StrokeDashArray { get; set; }
        public System.Windows.Media.PenLineCap StrokeDashCap { get; set; }
    }
}
