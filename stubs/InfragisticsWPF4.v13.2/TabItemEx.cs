// Stand-in for Infragistics WPF 13.2's TabItemEx (Infragistics.Windows.Controls): a plain TabItem.
using System.Windows.Controls;

namespace Infragistics.Windows.Controls
{
    public class TabItemEx : TabItem
    {
    }
}
