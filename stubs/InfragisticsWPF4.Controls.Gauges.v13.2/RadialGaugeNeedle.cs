// Stand-in for Infragistics WPF 13.2's RadialGaugeNeedle: the value the needle points at.
namespace Infragistics.Controls.Gauges
{
    public class RadialGaugeNeedle
    {
        public double Value { get; set; }
    }
}
