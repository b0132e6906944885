// Stand-in for Quartz.NET 2.x TriggerBuilder: builds a trigger of the given schedule (fire once when none is
// given) with its identity, job and start and end times.
using System;
using Quartz.Impl.Triggers;

namespace Quartz
{
    public class TriggerBuilder
    {
        private TriggerKey _key;
        private JobKey _jobKey;
        private DateTimeOffset _startTime = DateTimeOffset.UtcNow;
        private DateTimeOffset? _endTime;
        private IScheduleBuilder _scheduleBuilder;

        public static TriggerBuilder Create()
        {
            return new TriggerBuilder();
        }

        public TriggerBuilder WithIdentity(string name, string group)
        {
            _key = new TriggerKey(name, group);
            return this;
        }

        public TriggerBuilder StartAt(DateTimeOffset startTimeUtc)
        {
            _startTime = startTimeUtc;
            return this;
        }

        public TriggerBuilder StartNow()
        {
            _startTime = DateTimeOffset.UtcNow;
            return this;
        }

        public TriggerBuilder EndAt(DateTimeOffset? endTimeUtc)
        {
            _endTime = endTimeUtc;
            return this;
        }

        public TriggerBuilder ForJob(JobKey jobKey)
        {
            _jobKey = jobKey;
            return this;
        }

        public TriggerBuilder WithSchedule(IScheduleBuilder scheduleBuilder)
        {
            _scheduleBuilder = scheduleBuilder;
            return this;
        }

        public TriggerBuilder WithCronSchedule(string cronExpression)
        {
            return WithSchedule(CronScheduleBuilder.CronSchedule(cronExpression));
        }

        public ITrigger Build()
        {
            AbstractTrigger trigger = (_scheduleBuilder ?? SimpleScheduleBuilder.Create()).Build();
            trigger.Key = _key ?? new TriggerKey(Guid.NewGuid().ToString(), null);
            trigger.JobKey = _jobKey;
            trigger.StartTimeUtc = _startTime;
            trigger.EndTimeUtc = _endTime;
            return trigger;
        }
    }
}
