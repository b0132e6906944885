using System.Windows.Controls;

namespace DraraLix.Runtime.Views
{
    /// <summary>
    /// The empty view that clears the menu region.
    /// </summary>
    public class EmptyView : UserControl
    {
    }
}
