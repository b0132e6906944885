/*
 * Contract for a power quality view model: sources with a current source and channel, a report
 * list with a start and end window, and commands. Most commands take a Source and are named for
 * historical, report, event and import/export loading; two print commands take a SelectionGroup.
 * Error, busy and refresh flags plus PropertyChanged let a view follow state.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using Infragistics.Controls.Menus;

namespace DraraLix.Common.Interfaces
{
    public interface IPowerQualityViewModel
    {
        XamMenuItem MenuItem { get; }
        ObservableCollection<Source> Sources { get; set; }

        Source Source { get; set; }
        Channel Channel { get; set; }

        List<string> Reports { get; }
        string SelectedReport { get; set; }
        /// <summary>
        /// An int rather than the Helpers TimePeriodSelection enum, so enum members need a cast
        /// here.
        /// </summary>
        int TimePeriodSelection { get; set; }
        DateTime StartDateTime { get; }
        DateTime StartDate { get; set; }
        TimeSpan StartTime { get; set; }
        DateTime EndDateTime { get; }
        DateTime EndDate { get; set; }
        TimeSpan EndTime { get; set; }
        bool AdjustTime { get; set; }
        bool CalendarsEnabled { get; }

        DelegateCommand OkCommand { get; }
        DelegateCommand ApplyCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand<Source> SourceClickedCommand { get; }
        DelegateCommand<Source> FakeClickedCommand { get; }
        DelegateCommand<Source> LoadHistoricalCommand { get; }
        DelegateCommand<Source> LoadReportsCommand { get; }
        DelegateCommand<Source> LoadEventsCommand { get; }
        DelegateCommand<Source> LoadImportExportCommand { get; }
        DelegateCommand<SelectionGroup> MenuPrintPowerQualityUsageCommand { get; }
        DelegateCommand<SelectionGroup> LoadPrintPowerQualityUsageCommand { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }

        /// <summary>
        /// Declared directly without extending INotifyPropertyChanged, so this interface type is
        /// not itself an INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
