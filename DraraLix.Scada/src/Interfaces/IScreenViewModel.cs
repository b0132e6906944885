/*
 * Declares a single-screen view model contract: the screen, its background as a Brush, the
 * selected control, four commands, and error and busy state. Unlike IScreensViewModel, it has no
 * screen collection, navigation methods or change event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DataObjects = DraraLix.DataLayer.DataClasses;
using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Helpers;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using DraraLix.Scada.ViewModels;
using Ch = DraraLix.DataLayer.DataClasses.Channel;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Editors;

namespace DraraLix.Scada.Interfaces
{
    public interface IScreenViewModel 
    {
        Screen Screen { get; set; }
        /// <summary>
        /// Typed as a Brush rather than an image, so a view can bind it directly to a Background
        /// property.
        /// </summary>
        Brush BackgroundImage { get; }
        DraraLix.Scada.Controls.ScadaControl SelectedScreenControl { get; set; }
        DelegateCommand OkCommand { get; }
        DelegateCommand SaveCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand ShowPopupGraphCommand { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
    }
}
