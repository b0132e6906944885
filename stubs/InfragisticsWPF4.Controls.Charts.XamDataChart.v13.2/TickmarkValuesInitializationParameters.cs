// Stand-in for Infragistics WPF 13.2's TickmarkValuesInitializationParameters: the visible range a tick source starts from.
namespace Infragistics.Controls.Charts
{
    public class TickmarkValuesInitializationParameters
    {
        public double VisibleMinimum { get; set; }

        public double VisibleMaximum { get; set; }
    }
}
