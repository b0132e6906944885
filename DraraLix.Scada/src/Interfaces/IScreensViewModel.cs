/*
 * Declares the contract for a view model that manages a collection of screens. It holds the
 * current screen and its selected control, and offers commands to add, copy, delete, save or
 * cancel screens. It also exposes error, busy and refresh flags, Prism navigation callbacks and a
 * property change event. IDesignerViewModel builds on this contract.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Menus;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using DraraLix.Scada.Controls;

namespace DraraLix.Scada.Interfaces
{
    public interface IScreensViewModel
    {
        ObservableCollection<Screen> Screens { get; set; }
        Screen Screen { get; set; }
        ScadaControl SelectedScreenControl { get; set; }
        /// <summary>
        /// Read-only, so implementations supply their own LogicsViewModel instance.
        /// </summary>
        DraraLix.Scada.ViewModels.LogicsViewModel LogicsViewModel { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        /// <summary>
        /// Settable by callers, unlike the read-only error properties above it.
        /// </summary>
        bool RefreshNeeded { get; set; }

        #region Delegate commands
        /// <summary>
        /// Receives the selected rows collection of an Infragistics grid as its parameter, so the
        /// current screen is derived from the grid's selection.
        /// </summary>
        DelegateCommand<Infragistics.Controls.Grids.SelectedRowsCollection> SelectedScreenChanged { get; }
        DelegateCommand OkCommand { get; }
        DelegateCommand CopyScreenCommand { get; }
        DelegateCommand SaveCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand AddScreenCommand { get; }
        DelegateCommand DeleteScreenCommand { get; }
        DelegateCommand ShowPopupGraphCommand { get; }
        #endregion

        #region Methods

        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);

        #endregion

        /// <summary>
        /// Matches INotifyPropertyChanged's event signature without inheriting that interface.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
