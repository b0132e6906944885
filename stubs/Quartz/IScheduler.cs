// Stand-in for Quartz.NET 2.x IScheduler: the scheduler's interface as 2.x declares the members its
// implementers and callers use.
using System;
using System.Collections.Generic;
using Quartz.Impl.Matchers;
using Quartz.Spi;

namespace Quartz
{
    public interface IScheduler
    {
        string SchedulerName { get; }
        string SchedulerInstanceId { get; }
        SchedulerContext Context { get; }
        bool InStandbyMode { get; }
        bool IsShutdown { get; }
        bool IsStarted { get; }
        IJobFactory JobFactory { set; }
        IListenerManager ListenerManager { get; }

        SchedulerMetaData GetMetaData();
        IList<IJobExecutionContext> GetCurrentlyExecutingJobs();
        IList<string> GetJobGroupNames();
        IList<string> GetTriggerGroupNames();
        Collection.ISet<string> GetPausedTriggerGroups();
        void Start();
        void StartDelayed(TimeSpan delay);
        void Standby();
        void Shutdown();
        void Shutdown(bool waitForJobsToComplete);
        DateTimeOffset ScheduleJob(IJobDetail jobDetail, ITrigger trigger);
        DateTimeOffset ScheduleJob(ITrigger trigger);
        void ScheduleJobs(IDictionary<IJobDetail, Collection.ISet<ITrigger>> triggersAndJobs, bool replace);
        void ScheduleJob(IJobDetail jobDetail, Collection.ISet<ITrigger> triggersForJob, bool replace);
        bool UnscheduleJob(TriggerKey triggerKey);
        bool UnscheduleJobs(IList<TriggerKey> triggerKeys);
        DateTimeOffset? RescheduleJob(TriggerKey triggerKey, ITrigger newTrigger);
        void AddJob(IJobDetail jobDetail, bool replace);
        void AddJob(IJobDetail jobDetail, bool replace, bool storeNonDurableWhileAwaitingScheduling);
        bool DeleteJob(JobKey jobKey);
        bool DeleteJobs(IList<JobKey> jobKeys);
        void TriggerJob(JobKey jobKey);
        void TriggerJob(JobKey jobKey, JobDataMap data);
        void PauseJob(JobKey jobKey);
        void PauseJobs(GroupMatcher<JobKey> matcher);
        void PauseTrigger(TriggerKey triggerKey);
        void PauseTriggers(GroupMatcher<TriggerKey> matcher);
        void ResumeJob(JobKey jobKey);
        void ResumeJobs(GroupMatcher<JobKey> matcher);
        void ResumeTrigger(TriggerKey triggerKey);
        void ResumeTriggers(GroupMatcher<TriggerKey> matcher);
        void PauseAll();
        void ResumeAll();
        Collection.ISet<JobKey> GetJobKeys(GroupMatcher<JobKey> matcher);
        IList<ITrigger> GetTriggersOfJob(JobKey jobKey);
        Collection.ISet<TriggerKey> GetTriggerKeys(GroupMatcher<TriggerKey> matcher);
        IJobDetail GetJobDetail(JobKey jobKey);
        ITrigger GetTrigger(TriggerKey triggerKey);
        TriggerState GetTriggerState(TriggerKey triggerKey);
        void AddCalendar(string calName, ICalendar calendar, bool replace, bool updateTriggers);
        bool DeleteCalendar(string calName);
        ICalendar GetCalendar(string calName);
        IList<string> GetCalendarNames();
        bool Interrupt(JobKey jobKey);
        bool Interrupt(string fireInstanceId);
        bool CheckExists(JobKey jobKey);
        bool CheckExists(TriggerKey triggerKey);
        void Clear();
        bool IsJobGroupPaused(string groupName);
        bool IsTriggerGroupPaused(string groupName);
    }
}
