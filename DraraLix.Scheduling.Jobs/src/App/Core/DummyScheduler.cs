/*
 * Implements the Quartz IScheduler interface with no state and no behavior. The class has no
 * fields, and each member body is a single throw of NotSupportedException, except SchedulerName,
 * which returns a constant string. Because nothing is stored, no order of calls matters, and no
 * call can change what a later call does. The same exception comes back whatever arguments are
 * passed, null or empty ones included. Code holding an IScheduler can only tell this instance
 * apart by reading SchedulerName, which is the one member that returns.
 */
using System;
using System.Collections.Generic;
using Quartz;
using Quartz.Impl.Matchers;
using Quartz.Spi;

namespace App.Core
{
    /// <summary>
    /// Fallback used when no remote scheduler is configured or reachable. Every member throws
    /// NotSupportedException except SchedulerName, so callers must check the name before calling
    /// into it.
    /// </summary>
    public class DummyScheduler : IScheduler
    {
        #region Methods

        /// <summary>
        /// The method throws before it looks at any argument, so a null calName or calendar raises
        /// NotSupportedException, never ArgumentNullException.
        /// </summary>
        public void AddCalendar(string calName, ICalendar calendar, bool replace, bool updateTriggers)
        {
            // Throwing makes any accidental use visible at once instead of silently doing nothing.
            throw new NotSupportedException();
        }

        /// <summary>
        /// This three-argument overload fails the same way as the two-argument one below it, so the
        /// replace and storeNonDurableWhileAwaitingScheduling flags never take effect.
        /// </summary>
        public void AddJob(IJobDetail jobDetail, bool replace, bool storeNonDurableWhileAwaitingScheduling)
        {
            throw new NotSupportedException();
        }

        public void AddJob(IJobDetail jobDetail, bool replace)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Even existence checks throw, so lookups cannot be used to detect the fallback.
        /// </summary>
        public bool CheckExists(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The JobKey overload matches the TriggerKey one. No key, present or absent, gets a false
        /// result.
        /// </summary>
        public bool CheckExists(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Clear has nothing to empty, because the class holds no jobs, triggers or calendars.
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Property getters throw as well, including status flags such as IsStarted.
        /// </summary>
        public SchedulerContext Context
        {
            get { throw new NotSupportedException(); }
        }
        /// <summary>
        /// The Delete methods are declared to return bool but never return. A caller that treats
        /// false as "not found" gets an exception instead.
        /// </summary>
        public bool DeleteCalendar(string calName)
        {
            throw new NotSupportedException();
        }
        public bool DeleteJob(JobKey jobKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An empty jobKeys list still throws rather than returning false.
        /// </summary>
        public bool DeleteJobs(IList<JobKey> jobKeys)
        {
            throw new NotSupportedException();
        }
        public ICalendar GetCalendar(string calName)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// None of the Get methods ever returns null or an empty collection. For example, an empty
        /// list of calendar names is not a possible result here.
        /// </summary>
        public IList<string> GetCalendarNames()
        {
            throw new NotSupportedException();
        }
        public IList<IJobExecutionContext> GetCurrentlyExecutingJobs()
        {
            throw new NotSupportedException();
        }
        public IJobDetail GetJobDetail(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        public IList<string> GetJobGroupNames()
        {
            throw new NotSupportedException();
        }
        public Quartz.Collection.ISet<JobKey> GetJobKeys(GroupMatcher<JobKey> matcher)
        {
            throw new NotSupportedException();
        }
        public SchedulerMetaData GetMetaData()
        {
            throw new NotSupportedException();
        }
        public Quartz.Collection.ISet<string> GetPausedTriggerGroups()
        {
            throw new NotSupportedException();
        }
        public ITrigger GetTrigger(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        public IList<string> GetTriggerGroupNames()
        {
            throw new NotSupportedException();
        }
        public Quartz.Collection.ISet<TriggerKey> GetTriggerKeys(GroupMatcher<TriggerKey> matcher)
        {
            throw new NotSupportedException();
        }
        public TriggerState GetTriggerState(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        public IList<ITrigger> GetTriggersOfJob(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// InStandbyMode throws like the other status getters, so no standby state can be read.
        /// </summary>
        public bool InStandbyMode
        {
            get { throw new NotSupportedException(); }
        }
        /// <summary>
        /// Both Interrupt overloads throw for any id or key, whether or not a job with it would
        /// exist.
        /// </summary>
        public bool Interrupt(string fireInstanceId)
        {
            throw new NotSupportedException();
        }
        public bool Interrupt(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        public bool IsJobGroupPaused(string groupName)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Code asking whether the scheduler is running gets an exception, not false.
        /// </summary>
        public bool IsShutdown
        {
            get { throw new NotSupportedException(); }
        }
        public bool IsStarted
        {
            get { throw new NotSupportedException(); }
        }
        public bool IsTriggerGroupPaused(string groupName)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Setter only, matching the interface; assigning a factory throws.
        /// </summary>
        public IJobFactory JobFactory
        {
            set { throw new NotSupportedException(); }
        }
        public IListenerManager ListenerManager
        {
            get { throw new NotSupportedException(); }
        }
        public void PauseAll()
        {
            throw new NotSupportedException();
        }
        public void PauseJob(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The pause and resume methods that take a GroupMatcher throw even when the matcher would
        /// match no group.
        /// </summary>
        public void PauseJobs(GroupMatcher<JobKey> matcher)
        {
            throw new NotSupportedException();
        }
        public void PauseTrigger(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        public void PauseTriggers(GroupMatcher<TriggerKey> matcher)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// No DateTimeOffset is returned, not even null, whatever the trigger keys.
        /// </summary>
        public DateTimeOffset? RescheduleJob(TriggerKey triggerKey, ITrigger newTrigger)
        {
            throw new NotSupportedException();
        }
        public void ResumeAll()
        {
            throw new NotSupportedException();
        }
        public void ResumeJob(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        public void ResumeJobs(GroupMatcher<JobKey> matcher)
        {
            throw new NotSupportedException();
        }
        public void ResumeTrigger(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        public void ResumeTriggers(GroupMatcher<TriggerKey> matcher)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// No job is ever stored or scheduled through this type.
        /// </summary>
        public void ScheduleJob(IJobDetail jobDetail, Quartz.Collection.ISet<ITrigger> triggersForJob, bool replace)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The trigger-only overload of ScheduleJob fails like the other two, so no overload can
        /// return a fire time.
        /// </summary>
        public DateTimeOffset ScheduleJob(ITrigger trigger)
        {
            throw new NotSupportedException();
        }
        public DateTimeOffset ScheduleJob(IJobDetail jobDetail, ITrigger trigger)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Even an empty triggersAndJobs dictionary throws.
        /// </summary>
        public void ScheduleJobs(IDictionary<IJobDetail, Quartz.Collection.ISet<ITrigger>> triggersAndJobs, bool replace)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Unlike SchedulerName just below, the instance id throws. Code that logs the name and the
        /// id together fails on the id.
        /// </summary>
        public string SchedulerInstanceId
        {
            get { throw new NotSupportedException(); }
        }
        public string SchedulerName
        {
            // The only safe member; returns "DisabledScheduler", the name the sources print checks,
            // to tell the fallback apart from a live scheduler.
            get { return "DisabledScheduler"; }
        }
        /// <summary>
        /// Shutdown throws too, so application exit code must skip it for the fallback.
        /// </summary>
        public void Shutdown(bool waitForJobsToComplete)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The parameterless Shutdown throws as well as the overload that takes
        /// waitForJobsToComplete.
        /// </summary>
        public void Shutdown()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Standby throws, so the instance cannot be paused any more than it can be started.
        /// </summary>
        public void Standby()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Start throws, so a caller that starts the resolved scheduler must check for the fallback
        /// first.
        /// </summary>
        public void Start()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// StartDelayed throws at once for any delay, TimeSpan.Zero included, and no delayed start
        /// is set up.
        /// </summary>
        public void StartDelayed(TimeSpan delay)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The JobDataMap is neither read nor kept. This overload and the one without data both
        /// throw.
        /// </summary>
        public void TriggerJob(JobKey jobKey, JobDataMap data)
        {
            throw new NotSupportedException();
        }
        public void TriggerJob(JobKey jobKey)
        {
            throw new NotSupportedException();
        }
        public bool UnscheduleJob(TriggerKey triggerKey)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// An empty triggerKeys list still throws rather than returning false.
        /// </summary>
        public bool UnscheduleJobs(IList<TriggerKey> triggerKeys)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
