// Stand-in for Infragistics WPF 13.2's StepLineSeries (Infragistics.Controls.Charts): plain, like the other
// category series.
namespace Infragistics.Controls.Charts
{
    public class StepLineSeries : HorizontalAnchoredCategorySeries
    {
    }
}
