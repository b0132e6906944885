// Stand-in for Quartz.NET 2.x's JobBuilder: builds the detail of a job of a given type.
using System;

namespace Quartz
{
    public class JobBuilder
    {
        private readonly Type _jobType;
        private JobKey _key;
        private bool _durable;

        private JobBuilder(Type jobType)
        {
            _jobType = jobType;
        }

        public static JobBuilder Create<T>() where T : IJob
        {
            return new JobBuilder(typeof(T));
        }

        public JobBuilder WithIdentity(string name, string group)
        {
            _key = new JobKey(name, group);
            return this;
        }

        public JobBuilder StoreDurably(bool durability)
        {
            _durable = durability;
            return this;
        }

        public IJobDetail Build()
        {
            return new JobDetail(_key ?? new JobKey(Guid.NewGuid().ToString(), null), _jobType, _durable);
        }

        private class JobDetail : IJobDetail
        {
            private readonly JobDataMap _jobDataMap = new JobDataMap();

            public JobDetail(JobKey key, Type jobType, bool durable)
            {
                Key = key;
                JobType = jobType;
                Durable = durable;
            }

            public JobKey Key { get; private set; }

            public Type JobType { get; private set; }

            public bool Durable { get; private set; }

            public JobDataMap JobDataMap { get { return _jobDataMap; } }
        }
    }
}
