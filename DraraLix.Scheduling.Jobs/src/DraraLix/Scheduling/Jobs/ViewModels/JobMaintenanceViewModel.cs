#region Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Quartz;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Controls;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scheduling.Jobs.Interfaces;
using DraraLix.Scheduling.Jobs.Resources;

#endregion

namespace DraraLix.Scheduling.Jobs.ViewModels
{
    /// <summary>
    /// Job maintenance: lists the jobs in the scheduler's job store, refreshes the list and deletes a
    /// job (with its triggers) through the scheduler.
    /// </summary>
    public class JobMaintenanceViewModel : ValidatingViewModel, IJobMaintenanceViewModel
    {
        #region Fields

        private readonly IScheduler _scheduler;
        private Sched_Job_Detail _job;
        private List<Sched_Job_Detail> _jobs;

        #endregion

        #region Constructor

        public JobMaintenanceViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // Deletion goes through the scheduler, while the list is read directly from the job
            // store tables.
            _scheduler = uc.Resolve<IScheduler>();
            OkCommand = new DelegateCommand(Ok);
            RefreshCommand = new DelegateCommand(LoadJobs);
            SelectedJobChangedCommand = new DelegateCommand<SelectedRowsCollection>(SelectedJobChanged);
            // Can-execute checks the command parameter, not Job; the Job setter raises
            // CanExecuteChanged so bound controls re-query.
            DeleteJobCommand = new DelegateCommand<Sched_Job_Detail>(DeleteJob, job => job != null);
            // A load failure here is reported as a message and leaves Jobs null.
            LoadJobs();
        }

        #endregion

        #region Properties

        public Sched_Job_Detail Job
        {
            get { return _job; }
            set
            {
                SetProperty(ref _job, value);
                DeleteJobCommand.RaiseCanExecuteChanged();
            }
        }

        public List<Sched_Job_Detail> Jobs
        {
            get { return _jobs; }
            set { SetProperty(ref _jobs, value); }
        }

        public DelegateCommand OkCommand { get; private set; }
        public DelegateCommand RefreshCommand { get; private set; }
        public DelegateCommand<SelectedRowsCollection> SelectedJobChangedCommand { get; private set; }
        public DelegateCommand<Sched_Job_Detail> DeleteJobCommand { get; private set; }

        #endregion

        #region Methods

        private void LoadJobs()
        {
            try
            {
                IsBusy = true;
                using (var context = Utilities.CreateContext())
                {
                    // Untracked rows ordered by group, then name; they are snapshots that do not
                    // follow later scheduler changes until the next refresh.
                    Jobs = context.Sched_Job_Details.AsNoTracking().OrderBy(j => j.Job_Group).ThenBy(j => j.Job_Name).ToList();
                }
                // The old selection is not among the new instances, so it is cleared, which also
                // re-queries the delete command.
                Job = null;
                // Cleared only when loading succeeds.
                RefreshNeeded = false;
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageLoadingJobs, ex);
            }
            finally
            {
                // Cleared even when loading fails.
                IsBusy = false;
            }
        }

        private void SelectedJobChanged(SelectedRowsCollection rows)
        {
            try
            {
                // The first selected row is the current job.
                var row = rows == null ? null : rows.FirstOrDefault();
                // Null when the row's data is not a Sched_Job_Detail.
                Job = row == null ? null : row.Data as Sched_Job_Detail;
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageSelectedJobChangingFailed, ex);
            }
        }

        private void DeleteJob(Sched_Job_Detail job)
        {
            try
            {
                // Any answer but Yes leaves the job in place.
                if (CustomMessageBox.Show(ModuleStrings.questionMessageJobDelete, ModuleStrings.questionTitleContinue,
                        MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;
                // Quartz removes the job together with its triggers; the key is built from name,
                // then group.
                _scheduler.DeleteJob(new JobKey(job.Job_Name, job.Job_Group));
                // Reloads only after a successful delete; on failure the list stays as it was.
                LoadJobs();
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageUnableToDeleteJob, ex);
            }
        }

        private void Ok()
        {
            // Navigates home without saving anything.
            _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
        }

        #endregion
    }
}
