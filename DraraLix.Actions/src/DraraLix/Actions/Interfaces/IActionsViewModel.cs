/*
 * Defines the contract for a view model that edits actions: a collection of actions with one
 * selected, the selected action's lines split into four collections by line kind, and lookup data
 * for serial ports, byte orders and smartcontrol choices. Views bind to error and busy state and
 * to commands for adding, editing, deleting, applying and executing. Prism region navigation
 * drives it through the three navigation callbacks.
 */
using DraraLix.DataLayer.DataClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;

namespace DraraLix.Actions.Interfaces
{
    /// <summary>
    /// Interface for the application's actions view model
    /// </summary>
    public interface IActionsViewModel
    {
        ObservableCollection<Action> Actions { get; set; }

        Action Action { get; set; }

        ObservableCollection<ActionLine> ModbusTcpLines { get; }

        ObservableCollection<ActionLine> ModbusRtuLines { get; }

        ObservableCollection<ActionLine> EmailLines { get; }

        ObservableCollection<ActionLine> SmartcontrolLines { get; }

        ActionLine ActionLine { get; set; }

        List<SerialPort> SerialPorts { get; }


        IEnumerable<ByteOrder> ByteOrderValues { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }

        bool RefreshNeeded { get; set; }

        /// <summary>
        /// The parameter is the Infragistics grid's selected-rows collection, so the grid's
        /// selection is passed in as the command argument.
        /// </summary>
        DelegateCommand<SelectedRowsCollection> SelectedActionLineChangedCommand { get; }
        DelegateCommand OkCommand { get; }
        DelegateCommand ApplyCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand AddCommand { get; }
        DelegateCommand DeleteCommand { get; }
        /// <summary>
        /// This is the only line command that takes an argument: a string passed from the view.
        /// </summary>
        DelegateCommand<string> AddLineCommand { get; }
        DelegateCommand EditLineCommand { get; }
        DelegateCommand DeleteLineCommand { get; }

        DelegateCommand ExecuteCommand { get; }

        /// <summary>
        /// This event matches INotifyPropertyChanged's member, but the interface does not inherit
        /// it.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// These three members mirror Prism's INavigationAware without inheriting that interface.
        /// </summary>
        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);

        Views.Actions.IActionLineDetails ActionLineDetailsEmail { get; }
        Views.Actions.IActionLineDetails ActionLineDetailsModbusRtu { get; }
        Views.Actions.IActionLineDetails ActionLineDetailsModbusTcp { get; }
        List<KeyValuePair<string, int>> SmartcontrolActionsList { get; }

    }
}
