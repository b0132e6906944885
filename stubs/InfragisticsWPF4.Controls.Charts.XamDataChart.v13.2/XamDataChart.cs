// Stand-in for Infragistics WPF 13.2's XamDataChart: a plain control holding its axes, series and title; it
// draws nothing.
using System.Windows.Controls;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        public XamDataChart()
        {
            Axes = new AxisCollection();
            Series = new SeriesCollection();
        }

        public AxisCollection Axes { get; }
        public SeriesCollection Series { get; }
        public object Title { get; set; }

        public void ResetZoom()
        {
        }

        /// <summary>Returns the view to its first position; the stand-in has no view to move.</summary>
        public void Rewind()
        {
        }
    }
}
