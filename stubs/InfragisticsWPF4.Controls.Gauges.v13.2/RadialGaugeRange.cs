// Stand-in for Infragistics WPF 13.2's RadialGaugeRange: a coloured band between two scale values.
using System.Windows.Media;

namespace Infragistics.Controls.Gauges
{
    public class RadialGaugeRange
    {
        public double StartValue { get; set; }
        public double EndValue { get; set; }
        public Brush Fill { get; set; }
    }
}
