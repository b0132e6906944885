// Stand-in for Infragistics WPF 13.2's XamGeographicMap (Infragistics.Controls.Maps), a map drawn from web tiles:
// a plain control that keeps its window (the shown part of the world, 0..1 in both directions); it loads and
// draws no tiles.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Maps")]

namespace Infragistics.Controls.Maps
{
    public class XamGeographicMap : Control
    {
        public XamGeographicMap()
        {
            WindowRect = new Rect(0, 0, 1, 1);
        }

        public Rect WindowRect { get; set; }

        public event EventHandler ImageTilesReady;

        /// <summary>The map window showing a geographic rectangle (longitude X, latitude Y), in spherical Mercator.</summary>
        public Rect GetZoomFromGeographic(Rect geographic)
        {
            Func<double, double> y = lat => 0.5 - Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) / (2 * Math.PI);
            double left = (geographic.Left + 180) / 360, right = (geographic.Right + 180) / 360;
            double top = y(geographic.Bottom), bottom = y(geographic.Top);
            return new Rect(new Point(left, top), new Point(right, bottom));
        }
    }
}
