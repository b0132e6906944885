/*
 * Exposes a view's OK and Cancel buttons through this interface.
 */
using System.Windows.Controls;

namespace DraraLix.Actions.Views.Actions
{
    public interface IActionLineDetails
    {
        Button OkButton { get; }
        Button CancelButton { get; }
    }
}
