/*
 * Declares what a recovery screen's view model must offer. A source, selected channels and a start
 * and end date describe the request. Possible and planned recoveries are held in observable
 * collections, and commands act on them. Implementers raise PropertyChanged so that bound views
 * follow changes. HasErrors and ErrorMessage report problems, while IsBusy and RefreshNeeded are
 * flags the view can read and set.
 */
namespace DraraLix.Actions.Interfaces
{
    using Infragistics.Controls.Grids;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Mvvm;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.Licensing;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    
    public interface IRecoverViewModel
    {
        ObservableCollection<Source> Sources { get; set; }
        ObservableCollection<Channel> Channels { get; set; }
        ObservableCollection<Recovery> Recoveries { get; set; }
        Source Source { get; set; }
        ObservableCollection<Channel> SelectedChannels { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        ObservableCollection<Recovery> RecoveryList { get; set; }
        /// <summary>
        /// Getter only, so the implementation decides this value and bindings cannot set it.
        /// </summary>
        bool CanRecover { get; }

        /// <summary>
        /// The parameter is the Infragistics grid's selected rows, so the command receives the
        /// selection itself.
        /// </summary>
        DelegateCommand<SelectedRowsCollection> OnPossibleRecoveriesSelectionChanged { get; }
        DelegateCommand<SelectedRowsCollection> OnPlannedRecoveriesSelectionChanged { get; }

        DelegateCommand CheckTimelineCommand { get; }
        DelegateCommand ClearRecoveriesCommand { get; }
        DelegateCommand RecoverSelectedCommand { get; }
        DelegateCommand RefreshPlannedRecoveriesCommand { get; }
        DelegateCommand DeletePlannedRecoveriesCommand { get; }
        event PropertyChangedEventHandler PropertyChanged;

        bool HasErrors { get; }
        string ErrorMessage { get; }

        bool IsBusy { get; set; }

        bool RefreshNeeded { get; set; }
        ProductLicense License { get; }
        DelegateCommand OkCommand { get; }

        /// <summary>
        /// Takes no arguments and returns nothing, so it can work only from the view model's own
        /// state.
        /// </summary>
        void RefreshData();
    }
}
