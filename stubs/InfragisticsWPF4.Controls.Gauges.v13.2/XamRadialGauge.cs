// Stand-in for Infragistics WPF 13.2's XamRadialGauge (Infragistics.Controls.Gauges): a plain control holding
// its scales; it draws nothing.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Gauges")]

namespace Infragistics.Controls.Gauges
{
    public class XamRadialGauge : Control
    {
        public XamRadialGauge()
        {
            Scales = new ObservableCollection<RadialGaugeScale>();
        }

        public ObservableCollection<RadialGaugeScale> Scales { get; }
    }
}
