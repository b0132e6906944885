using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Media;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;

namespace DraraLix.Runtime.Interfaces
{
    /// <summary>
    /// Contract for the runtime's window, which binds to these members: menu and toolbar items, the
    /// visibility of top bar, menu and toolbar, logo and title, and the commands of its menu.
    /// </summary>
    public interface IRuntimeViewModel
    {
        bool Loaded { get; }
        bool AutoMode { get; }
        ObservableCollection<XamMenuItem> MenuItems { get; }
        ObservableCollection<XamMenuItem> ToolbarItems { get; }
        bool TopbarVisibility { get; }
        bool MenuVisibility { get; }
        bool ToolbarVisibility { get; }
        ImageSource DraraLixLogo { get; }
        string ShellTitle { get; }
        DelegateCommand LoadHomeCommand { get; }
        DelegateCommand LoadInfoCommand { get; }
        DelegateCommand OkCommand { get; }
        DelegateCommand SaveCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand<string> LoadScreenCommand { get; }
        /// <summary>
        /// Lets the views shown finish their work before the window closes.
        /// </summary>
        Task closeApp();
    }
}
