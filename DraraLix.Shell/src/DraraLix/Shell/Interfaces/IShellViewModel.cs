/*
 * Declares what a shell window's view model exposes for binding: read-only state such as the
 * loaded flag, title and logo, Infragistics menu and toolbar item collections, parameter and group
 * collections, and Prism DelegateCommands for OK, Cancel, Save and a set of Load… commands. The
 * collections are ObservableCollections, so bound views follow adds and removes.
 */
using System.Collections.ObjectModel;
using System.Windows.Media;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Shell.Interfaces
{
    public interface IShellViewModel
    {
        /// <summary>
        /// Every property here is get-only, and this interface does not declare PropertyChanged, so
        /// any change notification must come from the implementing class.
        /// </summary>
        bool Loaded { get; }
        ObservableCollection<XamMenuItem> MenuItems { get; }
        ObservableCollection<XamMenuItem> ToolbarItems { get; }
        /// <summary>
        /// A bool rather than a Visibility, so binding it to an element's Visibility needs a
        /// converter.
        /// </summary>
        bool ToolbarVisibility { get; }
        ImageSource DraraLixLogo { get; }
        string ShellTitle { get; }
        ObservableCollection<Parameter> Configurations { get; }
        ObservableCollection<Group> Groups { get; }
        /// <summary>
        /// These DelegateCommands take no parameter, unlike the string-parameter commands in the
        /// warnings view model.
        /// </summary>
        DelegateCommand CancelCommand { get; }
        DelegateCommand LoadHomeCommand { get; }
        DelegateCommand LoadInfoCommand { get; }
        DelegateCommand LoadReportViewerCommand { get; }
        DelegateCommand LoadReportDesignerCommand { get; }
        DelegateCommand LoadOverviewCommand { get; }
        DelegateCommand LoadEnergyManagementCommand { get; }
        DelegateCommand LoadPowerQualityCommand { get; }
        DelegateCommand LoadScadaCommand { get; }
        DelegateCommand LoadConfigurationsCommand { get; }
        DelegateCommand LoadSerialPortsCommand { get; }
        DelegateCommand LoadLoggingCommand { get; }
        DelegateCommand LoadJobMaintenanceCommand { get; }
        DelegateCommand LoadPrintSourcesCommand { get; }
        DelegateCommand LoadServicesAdminCommand { get; }
        DelegateCommand LoadCheckAndRepairCommand { get; }
        DelegateCommand LoadActionsCommand { get; }
        DelegateCommand LoadActionLinesCommand { get; }
        DelegateCommand OkCommand { get; }
        DelegateCommand SaveCommand { get; }
        /// <summary>
        /// Lets the views shown finish their work before the window closes.
        /// </summary>
        System.Threading.Tasks.Task DeactivateCurrentItem();
    }
}
