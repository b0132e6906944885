using System.Windows;
using DraraLix.Runtime.Interfaces;

namespace DraraLix.Runtime
{
    /// <summary>
    /// Gives the runtime's window its view model, to which the window and its menus bind.
    /// </summary>
    internal static class RuntimeViewModelConverter
    {
        public static void SetViewModel(FrameworkElement element, IRuntimeViewModel viewModel)
        {
            element.DataContext = viewModel;
        }
    }
}
