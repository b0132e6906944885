// Stand-in for Infragistics WPF 13.2's XamZoombar (Infragistics.Controls): holds its orientation and preview
// content; it draws nothing.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls")]

namespace Infragistics.Controls
{
    public class XamZoombar : Control
    {
        public Orientation Orientation { get; set; }

        public object HorizontalPreviewContent { get; set; }

        public object PreviewContent { get; set; }
    }
}
