// Stand-in for Quartz.NET 2.x RemoteScheduler, the proxy of a scheduler service (another program) reached
// over .NET remoting. Plain: it keeps in this process what it is sent (jobs, triggers, pauses, calendars)
// and answers from that; it runs no job.
using System;
using System.Collections.Generic;
using System.Linq;
using Quartz.Impl.Matchers;
using Quartz.Spi;

namespace Quartz.Impl
{
    public class RemoteScheduler : IScheduler
    {
        private readonly Dictionary<JobKey, IJobDetail> _jobs = new Dictionary<JobKey, IJobDetail>();
        private readonly Dictionary<TriggerKey, ITrigger> _triggers = new Dictionary<TriggerKey, ITrigger>();
        private readonly System.Collections.Generic.HashSet<TriggerKey> _pausedTriggers = new System.Collections.Generic.HashSet<TriggerKey>();
        private readonly Dictionary<string, ICalendar> _calendars = new Dictionary<string, ICalendar>();
        private readonly SchedulerContext _context = new SchedulerContext();
        private bool _started;
        private bool _standby;
        private bool _shutdown;

        public RemoteScheduler(string schedulerName, string address)
        {
            SchedulerName = schedulerName;
            Address = address;
        }

        /// <summary>The scheduler service's address (tcp://host:port/service).</summary>
        public string Address { get; private set; }
        public string SchedulerName { get; private set; }
        /// <summary>
        /// Fixed here; Quartz's RemoteScheduler asks the remote scheduler for its instance id.
        /// </summary>
        public string SchedulerInstanceId { get { return "NON_CLUSTERED"; } }
        public SchedulerContext Context { get { return _context; } }
        public bool InStandbyMode { get { return _standby; } }
        public bool IsShutdown { get { return _shutdown; } }
        public bool IsStarted { get { return _started; } }
        public IJobFactory JobFactory { set { throw new SchedulerException("Operation not supported for remote schedulers."); } }
        public IListenerManager ListenerManager { get { throw new SchedulerException("Operation not supported for remote schedulers."); } }

        public SchedulerMetaData GetMetaData()
        {
            return new SchedulerMetaData(SchedulerName, SchedulerInstanceId, true, _started, _shutdown, 0);
        }

        public IList<IJobExecutionContext> GetCurrentlyExecutingJobs() { return new List<IJobExecutionContext>(); }
        public IList<string> GetJobGroupNames() { return _jobs.Keys.Select(k => k.Group).Distinct().ToList(); }
        public IList<string> GetTriggerGroupNames() { return _triggers.Keys.Select(k => k.Group).Distinct().ToList(); }

        public Collection.ISet<string> GetPausedTriggerGroups()
        {
            return new Collection.HashSet<string>(_triggers.Keys.GroupBy(k => k.Group).Where(g => g.All(_pausedTriggers.Contains)).Select(g => g.Key));
        }

        /// <summary>
        /// Starts even after Shutdown; Quartz throws SchedulerException once the scheduler has been
        /// shut down.
        /// </summary>
        public void Start() { _started = true; _standby = false; }
        /// <summary>
        /// Starts at once and ignores the delay; Quartz starts the scheduler only after the delay
        /// has passed.
        /// </summary>
        public void StartDelayed(TimeSpan delay) { Start(); }
        public void Standby() { _standby = true; }
        public void Shutdown() { _shutdown = true; }
        public void Shutdown(bool waitForJobsToComplete) { _shutdown = true; }

        public DateTimeOffset ScheduleJob(IJobDetail jobDetail, ITrigger trigger)
        {
            if (trigger.JobKey != null && !trigger.JobKey.Equals(jobDetail.Key))
                throw new SchedulerException("Trigger does not reference given job!");
            if (_jobs.ContainsKey(jobDetail.Key))
                throw new ObjectAlreadyExistsException("Unable to store Job : '" + jobDetail.Key + "', because one already exists with this identification.");
            StoreTrigger(trigger, jobDetail.Key, false);
            _jobs[jobDetail.Key] = jobDetail;
            // Returns the trigger's start time; Quartz returns the first fire time it computes and
            // throws if the trigger would never fire.
            return trigger.StartTimeUtc;
        }

        public DateTimeOffset ScheduleJob(ITrigger trigger)
        {
            if (trigger.JobKey == null || !_jobs.ContainsKey(trigger.JobKey))
                throw new SchedulerException("Trigger's related Job's name cannot be null or refer to an unknown job.");
            StoreTrigger(trigger, trigger.JobKey, false);
            return trigger.StartTimeUtc;
        }

        public void ScheduleJobs(IDictionary<IJobDetail, Collection.ISet<ITrigger>> triggersAndJobs, bool replace)
        {
            foreach (var entry in triggersAndJobs)
                ScheduleJob(entry.Key, entry.Value, replace);
        }

        public void ScheduleJob(IJobDetail jobDetail, Collection.ISet<ITrigger> triggersForJob, bool replace)
        {
            AddJob(jobDetail, replace, true);
            foreach (var trigger in triggersForJob)
                StoreTrigger(trigger, jobDetail.Key, replace);
        }

        public bool UnscheduleJob(TriggerKey triggerKey)
        {
            ITrigger trigger;
            if (!_triggers.TryGetValue(triggerKey, out trigger)) return false;
            _triggers.Remove(triggerKey);
            _pausedTriggers.Remove(triggerKey);
            // As in Quartz, a job that is not durable goes with its last trigger.
            IJobDetail job;
            if (_jobs.TryGetValue(trigger.JobKey, out job) && !job.Durable && GetTriggersOfJob(job.Key).Count == 0)
                _jobs.Remove(job.Key);
            return true;
        }

        public bool UnscheduleJobs(IList<TriggerKey> triggerKeys)
        {
            bool all = true;
            foreach (var key in triggerKeys) all &= UnscheduleJob(key);
            return all;
        }

        public DateTimeOffset? RescheduleJob(TriggerKey triggerKey, ITrigger newTrigger)
        {
            ITrigger old;
            if (!_triggers.TryGetValue(triggerKey, out old)) return null;
            _triggers.Remove(triggerKey);
            StoreTrigger(newTrigger, old.JobKey, true);
            return newTrigger.StartTimeUtc;
        }

        public void AddJob(IJobDetail jobDetail, bool replace)
        {
            if (!jobDetail.Durable)
                throw new SchedulerException("Jobs added with no trigger must be durable.");
            AddJob(jobDetail, replace, false);
        }

        public void AddJob(IJobDetail jobDetail, bool replace, bool storeNonDurableWhileAwaitingScheduling)
        {
            if (!jobDetail.Durable && !storeNonDurableWhileAwaitingScheduling)
                throw new SchedulerException("Jobs added with no trigger must be durable.");
            if (!replace && _jobs.ContainsKey(jobDetail.Key))
                throw new ObjectAlreadyExistsException("Unable to store Job : '" + jobDetail.Key + "', because one already exists with this identification.");
            _jobs[jobDetail.Key] = jobDetail;
        }

        public bool DeleteJob(JobKey jobKey)
        {
            foreach (var trigger in GetTriggersOfJob(jobKey))
            {
                _triggers.Remove(trigger.Key);
                _pausedTriggers.Remove(trigger.Key);
            }
            return _jobs.Remove(jobKey);
        }

        public bool DeleteJobs(IList<JobKey> jobKeys)
        {
            bool all = true;
            foreach (var key in jobKeys) all &= DeleteJob(key);
            return all;
        }

        public void TriggerJob(JobKey jobKey) { TriggerJob(jobKey, null); }

        /// <summary>
        /// data is ignored here; Quartz gives it to the one-off trigger as its JobDataMap.
        /// </summary>
        public void TriggerJob(JobKey jobKey, JobDataMap data)
        {
            if (!_jobs.ContainsKey(jobKey)) throw new SchedulerException("No job " + jobKey);
            StoreTrigger(TriggerBuilder.Create().ForJob(jobKey).StartNow().Build(), jobKey, false);
        }

        public void PauseJob(JobKey jobKey) { foreach (var t in GetTriggersOfJob(jobKey)) _pausedTriggers.Add(t.Key); }
        public void PauseJobs(GroupMatcher<JobKey> matcher) { foreach (var k in GetJobKeys(matcher)) PauseJob(k); }
        public void PauseTrigger(TriggerKey triggerKey) { if (_triggers.ContainsKey(triggerKey)) _pausedTriggers.Add(triggerKey); }
        /// <summary>
        /// Pauses only the triggers stored now; Quartz also pauses triggers later added to a group
        /// paused by name.
        /// </summary>
        public void PauseTriggers(GroupMatcher<TriggerKey> matcher) { foreach (var k in GetTriggerKeys(matcher)) _pausedTriggers.Add(k); }
        public void ResumeJob(JobKey jobKey) { foreach (var t in GetTriggersOfJob(jobKey)) _pausedTriggers.Remove(t.Key); }
        public void ResumeJobs(GroupMatcher<JobKey> matcher) { foreach (var k in GetJobKeys(matcher)) ResumeJob(k); }
        public void ResumeTrigger(TriggerKey triggerKey) { _pausedTriggers.Remove(triggerKey); }
        public void ResumeTriggers(GroupMatcher<TriggerKey> matcher) { foreach (var k in GetTriggerKeys(matcher)) _pausedTriggers.Remove(k); }
        public void PauseAll() { foreach (var k in _triggers.Keys) _pausedTriggers.Add(k); }
        public void ResumeAll() { _pausedTriggers.Clear(); }

        public Collection.ISet<JobKey> GetJobKeys(GroupMatcher<JobKey> matcher)
        {
            return new Collection.HashSet<JobKey>(_jobs.Keys.Where(matcher.IsMatch));
        }

        public IList<ITrigger> GetTriggersOfJob(JobKey jobKey)
        {
            return _triggers.Values.Where(t => jobKey.Equals(t.JobKey)).ToList();
        }

        public Collection.ISet<TriggerKey> GetTriggerKeys(GroupMatcher<TriggerKey> matcher)
        {
            return new Collection.HashSet<TriggerKey>(_triggers.Keys.Where(matcher.IsMatch));
        }

        public IJobDetail GetJobDetail(JobKey jobKey)
        {
            IJobDetail job;
            return _jobs.TryGetValue(jobKey, out job) ? job : null;
        }

        public ITrigger GetTrigger(TriggerKey triggerKey)
        {
            ITrigger trigger;
            return _triggers.TryGetValue(triggerKey, out trigger) ? trigger : null;
        }

        public TriggerState GetTriggerState(TriggerKey triggerKey)
        {
            if (!_triggers.ContainsKey(triggerKey)) return TriggerState.None;
            return _pausedTriggers.Contains(triggerKey) ? TriggerState.Paused : TriggerState.Normal;
        }

        /// <summary>
        /// updateTriggers is ignored; Quartz then recomputes the fire times of the triggers that
        /// use the calendar.
        /// </summary>
        public void AddCalendar(string calName, ICalendar calendar, bool replace, bool updateTriggers)
        {
            if (!replace && _calendars.ContainsKey(calName))
                throw new ObjectAlreadyExistsException("Calendar with name '" + calName + "' already exists.");
            _calendars[calName] = calendar;
        }

        public bool DeleteCalendar(string calName) { return _calendars.Remove(calName); }

        public ICalendar GetCalendar(string calName)
        {
            ICalendar calendar;
            return _calendars.TryGetValue(calName, out calendar) ? calendar : null;
        }

        public IList<string> GetCalendarNames() { return _calendars.Keys.ToList(); }
        public bool Interrupt(JobKey jobKey) { return false; }
        public bool Interrupt(string fireInstanceId) { return false; }
        public bool CheckExists(JobKey jobKey) { return _jobs.ContainsKey(jobKey); }
        public bool CheckExists(TriggerKey triggerKey) { return _triggers.ContainsKey(triggerKey); }

        public void Clear()
        {
            _jobs.Clear();
            _triggers.Clear();
            _pausedTriggers.Clear();
            _calendars.Clear();
        }

        public bool IsJobGroupPaused(string groupName)
        {
            var triggers = _triggers.Values.Where(t => t.JobKey != null && t.JobKey.Group == groupName).ToList();
            return triggers.Count > 0 && triggers.All(t => _pausedTriggers.Contains(t.Key));
        }

        public bool IsTriggerGroupPaused(string groupName)
        {
            return GetPausedTriggerGroups().Contains(groupName);
        }

        private void StoreTrigger(ITrigger trigger, JobKey jobKey, bool replace)
        {
            if (!replace && _triggers.ContainsKey(trigger.Key))
                throw new ObjectAlreadyExistsException("Unable to store Trigger with name: '" + trigger.Key.Name + "' and group: '" + trigger.Key.Group + "', because one already exists with this identification.");
            var stored = trigger as Triggers.AbstractTrigger;
            if (stored != null && stored.JobKey == null) stored.JobKey = jobKey;
            _triggers[trigger.Key] = trigger;
        }
    }
}
