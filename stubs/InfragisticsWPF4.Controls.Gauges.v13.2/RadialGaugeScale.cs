// Stand-in for Infragistics WPF 13.2's RadialGaugeScale: the value range with its ranges and needles.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Gauges
{
    public class RadialGaugeScale
    {
        public RadialGaugeScale()
        {
            Ranges = new ObservableCollection<RadialGaugeRange>();
            Needles = new ObservableCollection<RadialGaugeNeedle>();
            MaximumValue = 100;
        }

        public ObservableCollection<RadialGaugeRange> Ranges { get; }
        public ObservableCollection<RadialGaugeNeedle> Needles { get; }
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
    }
}
