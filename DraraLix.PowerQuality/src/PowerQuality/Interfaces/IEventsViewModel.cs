/*
 * Declares what an events view binds to: the source list and chosen source, an event list with a
 * settable selected event, a time period selection with start and end times, upper and lower Itic
 * limit lists, the trigger channels text, and commands for confirming, refreshing and opening the
 * scope and TenMs graphs. Changes reach the view through PropertyChanged, while HasErrors,
 * ErrorMessage, IsBusy and RefreshNeeded report state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using DraraLix.PowerQuality.Classes;
using DraraLix.PowerQuality.ViewModels;

namespace DraraLix.PowerQuality.Interfaces
{
    public interface IEventsViewModel
    {
        #region Properties

        ObservableCollection<Source> Sources { get; }
        ObservableCollection<Observation> Events { get; set; }
        EventMatrix EventMatrix { get; }
        IticList IticList { get; }
        Source Source { get; }
        Observation Event { get; set; }
        int TimePeriodSelection { get; set; }
        DateTime StartDateTime { get; set; }
        DateTime EndDateTime { get; set; }
        bool CalendarsEnabled { get; }
        /// <summary>
        /// Each pair holds a key with a nullable value, so a limit point may carry no value.
        /// </summary>
        List<KeyValuePair<double,double?>> UpperIticLimits { get; }
        List<KeyValuePair<double,double?>> LowerIticLimits { get; }
        string TriggerChannels { get; }

        #endregion
        #region commands
        /// <summary>
        /// Takes the Infragistics grid's SelectedRowsCollection, which ties this contract to that
        /// grid control.
        /// </summary>
        DelegateCommand<SelectedRowsCollection> SelectedEventChanged { get; }
        DelegateCommand OkCommand { get; }
        DelegateCommand RefreshCommand { get; }
        DelegateCommand ShowScopeGraphCommand { get; }
        DelegateCommand ShowTenMsGraphCommand { get; }

        #endregion
        bool HasErrors { get; }
        string ErrorMessage { get; }

        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
    }
}
