/*
 * Declares what a reports view binds to: the source list and chosen source, the report names and
 * the selected one, a time period selection with start and end dates, and the task text and
 * progress values of a running report. HandleReportCommand takes a string argument.
 */
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using DraraLix.Common.Classes;

namespace DraraLix.PowerQuality.Interfaces
{
    public interface IReportsViewModel
    {
        ObservableCollection<Source> Sources { get; set; }
        Source Source { get; set; }
        List<string> Reports { get; }
        string SelectedReport { get; set; }
        int TimePeriodSelection { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        bool CalendarsEnabled { get; }
        UserSelection UserSelection { get; }
        string ReportCurrentTask { get; }
        int ReportProgressTask { get; }
        int ReportProgressMain { get; }

        DelegateCommand OkCommand { get; }
        DelegateCommand<string> HandleReportCommand { get; }

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        /// <summary>
        /// These events pass only EventArgs and signal the host to show or hide a progress view.
        /// </summary>
        event EventHandler ShowProgressView;
        event EventHandler HideProgressView;
        event PropertyChangedEventHandler PropertyChanged;


    }
}
