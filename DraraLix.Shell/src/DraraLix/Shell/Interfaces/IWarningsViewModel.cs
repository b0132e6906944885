/*
 * Declares a view model for three warning categories, system, communication and database. Each
 * category has its own LogItem collection, brush string, count, counter Visibility and
 * string-parameter acknowledge command. It also exposes error state and busy and refresh flags. It
 * declares PropertyChanged itself, so bindings can subscribe through the interface.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Shell.Interfaces
{
    public interface IWarningsViewModel
    {
        ObservableCollection<LogItem> SystemItems { get; }
        ObservableCollection<LogItem> CommunicationItems { get; }
        ObservableCollection<LogItem> DatabaseItems { get; }
        /// <summary>
        /// Brushes are exposed as strings, not Brush objects, so views binding them rely on WPF's
        /// string-to-brush conversion.
        /// </summary>
        string SystemBrush { get; }
        string CommunicationBrush { get; }
        string DatabaseBrush { get; }
        int SystemItemsCount { get; }
        int CommunicationItemsCount { get; }
        int DatabaseItemsCount { get; }
        Visibility SystemCounterVisibility { get; }
        Visibility CommunicationCounterVisibility { get; }
        Visibility DatabaseCounterVisibility { get; }
        DelegateCommand<string> AcknowledgeSystemStateMessagesCommand { get; }
        DelegateCommand<string> AcknowledgeCommunicationStateMessagesCommand { get; }
        DelegateCommand<string> AcknowledgeDatabaseStateMessagesCommand { get; }
        bool HasErrors { get; }
        string ErrorMessage { get; }
        /// <summary>
        /// IsBusy and RefreshNeeded are the only members settable through this interface.
        /// </summary>
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
    }
}
