// Stand-in for Infragistics WPF 13.2's ScalerParams: the window and viewport a scaler maps between.
using System.Windows;

namespace Infragistics.Controls.Charts
{
    public class ScalerParams
    {
        public ScalerParams(Rect windowRect, Rect viewportRect, bool isInverted)
        {
            WindowRect = windowRect;
            ViewportRect = viewportRect;
            IsInverted = isInverted;
        }

        public Rect WindowRect { get; private set; }

        public Rect ViewportRect { get; private set; }

        public bool IsInverted { get; private set; }
    }
}
