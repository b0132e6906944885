// Stand-in for Infragistics WPF 13.2's XamDataChart control: holds its axes and series; it draws nothing.
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Charts
{
    public class XamDataChart : Control
    {
        private readonly AxisCollection _axes = new AxisCollection();
        private readonly SeriesCollection _series = new SeriesCollection();

        public AxisCollection Axes { get { return _axes; } }

        public SeriesCollection Series { get { return _series; } }

        public object Title { get; set; }

        public Brush FrameFill { get; set; }

        public Brush PlotAreaBackground { get; set; }

        /// <summary>Shows the whole data range again; the stand-in keeps no zoom, so there is nothing to reset.</summary>
        public void ResetZoom()
        {
        }
    }
}
