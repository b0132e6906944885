/*
 * Defines what a view must bind to: the current job and job list, Prism commands, validation
 * results, busy and refresh flags, and a change event.
 */
#region Directives

using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace DraraLix.Scheduling.Jobs.Interfaces
{
    public interface IJobMaintenanceViewModel
    {
        #region Properties

        Sched_Job_Detail Job { get; set; }
        List<Sched_Job_Detail> Jobs { get; set; }

        #endregion

        #region Commands

        DelegateCommand OkCommand { get; }
        DelegateCommand RefreshCommand { get; }
        /// <summary>
        /// The parameter is the Infragistics grid's selected-rows collection, so the view passes
        /// its raw grid selection instead of a job.
        /// </summary>
        DelegateCommand<SelectedRowsCollection> SelectedJobChangedCommand { get; }
        DelegateCommand<Sched_Job_Detail> DeleteJobCommand { get; }

        #endregion

        #region Validation Properties

        bool HasErrors { get; }
        string ErrorMessage { get; }  

        #region UI Logic Properties

        bool IsBusy { get; set; }

        bool RefreshNeeded { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// The event is declared directly rather than by extending INotifyPropertyChanged, so this
        /// interface is not itself typed as INotifyPropertyChanged.
        /// </summary>
        event PropertyChangedEventHandler PropertyChanged;
    }
}
