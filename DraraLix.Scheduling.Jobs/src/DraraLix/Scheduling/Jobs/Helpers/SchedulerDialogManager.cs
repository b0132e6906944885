using System;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Quartz;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources;
using DraraLix.Scheduling.Jobs.Initialization;
using DraraLix.Scheduling.Jobs.Views;

namespace DraraLix.Scheduling.Jobs.Helpers
{
    /// <summary>
    /// Shows the scheduling dialog whenever a ScheduleJobEvent is published; it must be created
    /// once so the handler is subscribed only once.
    /// </summary>
    public class SchedulerDialogManager
    {
        private readonly IScheduler _scheduler;
        private readonly IEventAggregator _ag;

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        /// <param name="uc">IUnityContainer object</param>
        public SchedulerDialogManager(IUnityContainer uc)
        {
            _scheduler = uc.Resolve<IScheduler>();
            _ag = uc.Resolve<IEventAggregator>();

            // Each instance adds its own subscription, so a second instance would open the dialog
            // twice per event.
            _ag.GetEvent<ScheduleJobEvent>().Subscribe(ScheduleJob);
        }

        #region Methods

        /// <summary>
        /// Method to schedule a job: load scheduleControl, implement data to the forms and shows a modalDialog
        /// </summary>
        /// <param name="message"></param>
        private void ScheduleJob(ScheduleJobMessage message)
        {
            Schedule scheduleControl = null;
            scheduleControl = new Schedule(message.JobDetail, _scheduler, _ag);
            // ShowDialog blocks until the user closes the dialog; the result is not used.
            scheduleControl.ShowDialog();
        }
        #endregion
    }
}
