/*
 * Contract for an energy management view model that a view binds to: collections of selection
 * groups, locations, sources and channels, the current group, source and channel, a report choice
 * with a start and end window, a tree with its selected node, and Prism DelegateCommands. The
 * commands add or remove devices and channels, react to clicks and print or handle reports. Error,
 * busy and refresh flags plus PropertyChanged let the view follow state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.Controls;
using DraraLix.DataLayer.DataClasses;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Charts;
using GeoCoding;

namespace DraraLix.Common.Interfaces
{
    public interface IEnergyManagementViewModel
    {
        XamMenuItem MenuItem { get; }
        ObservableCollection<Classes.TreeItem> TreeItems { get; }
        ObservableCollection<SelectionGroup> SelectionGroups { get; set; }
        ObservableCollection<GeoCoding.Location> Locations { get; set; }
        ObservableCollection<Source> Sources { get; set; }
        IEnumerable<Source> AvailableSources { get; }
        IEnumerable<Channel> AvailableChannels { get; }
        IEnumerable<Channel> SelectedChannels { get; }

        SelectionGroup SelectionGroup { get; set; }
        Source Source { get; set; }
        Channel Channel { get; set; }

        Visibility ShowCostCenterElements { get; }

        List<string> Reports { get; }
        string SelectedReport { get; set; }
        /// <summary>
        /// This is an int, not the Helpers TimePeriodSelection enum, so using that enum's members
        /// here takes an explicit cast.
        /// </summary>
        int TimePeriodSelection { get; set; }
        /// <summary>
        /// Only the separate date and time parts are settable; StartDateTime and EndDateTime have
        /// getters only.
        /// </summary>
        DateTime StartDateTime { get; }
        DateTime StartDate { get; set; }
        TimeSpan StartTime { get; set; }
        DateTime EndDateTime { get; }
        DateTime EndDate { get; set; }
        TimeSpan EndTime { get; set; }
        bool AdjustTime { get; set; }
        bool CalendarsEnabled { get; }

        XamDataTreeExtended Tree { get; set; }
        Infragistics.Controls.Menus.XamDataTreeNode SelectedNode { get; set; }
        DelegateCommand OkCommand { get; }
        DelegateCommand ApplyCommand { get; }
        DelegateCommand CancelCommand { get; }
        /// <summary>
        /// The parameter is a nullable SelectionGroupType, which Prism's DelegateCommand&lt;T&gt;
        /// accepts where a plain value type is refused when the command is built; implementers must
        /// handle a null argument.
        /// </summary>
        DelegateCommand<SelectionGroupType?> AddSelectionGroupCommand { get; }
        DelegateCommand DeleteSelectionGroupCommand { get; }
        DelegateCommand AddAllDevicesCommand { get; }
        /// <summary>
        /// Takes a non-generic IList, so items arrive as object and must be cast; the All variants
        /// take no parameter.
        /// </summary>
        DelegateCommand<System.Collections.IList> AddDevicesCommand { get; }
        DelegateCommand<System.Collections.IList> DeleteDevicesCommand { get; }
        DelegateCommand DeleteAllDevicesCommand { get; }
        DelegateCommand AddAllChannelsCommand { get; }
        DelegateCommand<System.Collections.IList> AddChannelsCommand { get; }
        DelegateCommand<System.Collections.IList> DeleteChannelsCommand { get; }
        DelegateCommand DeleteAllChannelsCommand { get; }
        DelegateCommand<SelectionGroup> SelectionGroupClickedCommand { get; }
        DelegateCommand<SelectionGroupSource> SourceClickedCommand { get; }
        DelegateCommand<SelectionGroup> MenuPrintEnergyUsageCommand { get; }
        DelegateCommand<SelectionGroup> LoadPrintEnergyUsageCommand { get; }
        DelegateCommand<string> HandleEnergyManagementReportCommand { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }

        /// <summary>
        /// The event is declared here without extending INotifyPropertyChanged, so a reference
        /// typed as this interface needs a cast to be used as one.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
