// Stand-in for Quartz.NET 2.x JobBuilder: builds a job detail of a job type, identity, durability and data.
using System;
using Quartz.Impl;

namespace Quartz
{
    public class JobBuilder
    {
        private readonly Type _jobType;
        private JobKey _key;
        private bool _durable;
        private JobDataMap _jobDataMap = new JobDataMap();

        protected JobBuilder(Type jobType)
        {
            _jobType = jobType;
        }

        public static JobBuilder Create<T>() where T : IJob
        {
            return new JobBuilder(typeof(T));
        }

        public static JobBuilder Create(Type jobType)
        {
            return new JobBuilder(jobType);
        }

        public JobBuilder WithIdentity(string name, string group)
        {
            _key = new JobKey(name, group);
            return this;
        }

        public JobBuilder WithIdentity(JobKey key)
        {
            _key = key;
            return this;
        }

        public JobBuilder StoreDurably(bool durability)
        {
            _durable = durability;
            return this;
        }

        public JobBuilder UsingJobData(JobDataMap newJobDataMap)
        {
            foreach (var entry in newJobDataMap)
                _jobDataMap.Put(entry.Key, entry.Value);
            return this;
        }

        public IJobDetail Build()
        {
            // Like Quartz, a job given no identity gets a unique name in the default group.
            var key = _key ?? new JobKey(Guid.NewGuid().ToString(), null);
            return new JobDetailImpl(key, _jobType, _durable, new JobDataMap(_jobDataMap));
        }
    }
}
