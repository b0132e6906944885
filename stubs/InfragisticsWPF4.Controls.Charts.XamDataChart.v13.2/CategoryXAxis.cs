// Stand-in for Infragistics WPF 13.2's CategoryXAxis: a category axis over its items.
namespace Infragistics.Controls.Charts
{
    public class CategoryXAxis : CategoryAxisBase
    {
    }
}
