/*
 * Declares the contract for a history view model. The caller picks a source, channel and date
 * range, builds a set of selected channels that can be stored as groups, and loads recorded
 * values. The results are shown as a list or as a graph of a chosen type. Graph tools such as
 * markers, limits and screenshots, an optional timed refresh and Prism navigation callbacks
 * complete the contract.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using DataObjects = DraraLix.DataLayer.DataClasses;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Helpers;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using DraraLix.Scada.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Scada.Interfaces
{
    public interface IHistoryViewModel 
    {
        #region Properties

        bool ShowList { get; set; }
        /// <summary>
        /// Only ShowList is settable here; ShowGraph is read-only to callers.
        /// </summary>
        bool ShowGraph { get; }

        
        Source Source { get; set; }
        Channel Channel { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }

        /// <summary>
        /// Sources is a plain List while the channel collections are observable, so only the latter
        /// raise change notifications when items are added or removed.
        /// </summary>
        List<Source> Sources { get; }
        ObservableCollection<Channel> Channels { get; }
        ObservableCollection<SelectionGroupChannel> SelectedChannels { get; }
        ObservableCollection<SelectionGroup> StoredSelections { get; }
        SelectionGroup SelectionGroup { get; set; }
        SelectionGroupChannel SelectedChannel { get; set; }
        List<RecordedValue> HistoryList { get; set; }

        /// <summary>
        /// The graph type and the five Show*Graph flags are all read-only, so through this
        /// interface the graph kind can be changed only by the matching Show*GraphCommand
        /// properties.
        /// </summary>
        DraraLix.DataLayer.Helpers.GraphType GraphType { get; }
        bool ShowColumnGraph { get; }
        bool ShowLineGraph { get; }
        bool ShowScatterGraph { get; }
        bool ShowSplineGraph { get; }
        bool ShowStepLineGraph { get; }

        /// <summary>
        /// These settable properties hold references to view controls, including the main grid, the
        /// main and preview charts and the legend panel.
        /// </summary>
        UIElement View { get; set; }
        Infragistics.Controls.Grids.XamGrid Grid { get; set; }
        Infragistics.Controls.Charts.XamDataChart Graph { get; set; }
        Infragistics.Controls.Charts.XamDataChart PreviewGraph { get; set; }
        StackPanel Legenda { get; set; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        #endregion

        #region Delegate commands
        /// <summary>
        /// These commands take a nullable int, so a binding can invoke them with no value.
        /// </summary>
        DelegateCommand<int?> AddMarkerCommand { get; }
        DelegateCommand<int?> SetLimitCommand { get; }
        DelegateCommand<int?> AddCommentCommand { get; }
        DelegateCommand AutoScaleCommand { get; }
        DelegateCommand SaveScreenshotCommand { get; }
        DelegateCommand PrintScreenshotCommand { get; }
        DelegateCommand ShowColumnGraphCommand { get; }
        DelegateCommand ShowLineGraphCommand { get; }
        DelegateCommand ShowScatterGraphCommand { get; }
        DelegateCommand ShowSplineGraphCommand { get; }
        DelegateCommand ShowStepLineGraphCommand { get; }

        DelegateCommand LoadHistoryCommand { get; }
        DelegateCommand<SelectionGroup> SelectedGroupChangedCommand { get; }

        DelegateCommand AddChannelsCommand { get; }
        DelegateCommand DeleteChannelCommand { get; }

        DelegateCommand OkCommand { get; }
        DelegateCommand ClearSelectionCommand { get; }

        #endregion

        #region Properties for refresh
        /// <summary>
        /// A settable flag that sits beside the refresh members below.
        /// </summary>
        bool SelectionIsDirty { get; set; }


        IEnumerable<RefreshListItem> RefreshListItems { get; }
        /// <summary>
        /// Exposed read-only, so callers can use the timer but cannot swap it for another instance.
        /// </summary>
        System.Windows.Threading.DispatcherTimer AutomaticRefreshTimer { get; }
        RefreshListItem SelectedRefreshListItem { get; set; }

        #endregion

        #region Methods

        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);

        #endregion

        /// <summary>
        /// Matches the INotifyPropertyChanged event signature, but this interface does not inherit
        /// that interface, so code holding an IHistoryViewModel subscribes through this member.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
