// Stand-in for Quartz.NET 2.x JobDetailImpl: a job type with its key, durability and data map.
using System;

namespace Quartz.Impl
{
    [Serializable]
    public class JobDetailImpl : IJobDetail
    {
        private readonly JobDataMap _jobDataMap;

        public JobDetailImpl(JobKey key, Type jobType, bool durable, JobDataMap jobDataMap)
        {
            Key = key;
            JobType = jobType;
            Durable = durable;
            _jobDataMap = jobDataMap;
        }

        public JobKey Key { get; private set; }
        public Type JobType { get; private set; }
        public bool Durable { get; private set; }
        public JobDataMap JobDataMap { get { return _jobDataMap; } }

        public JobBuilder GetJobBuilder()
        {
            // The builder starts from a copy of this job: type, identity, durability and data.
            return JobBuilder.Create(JobType).WithIdentity(Key).StoreDurably(Durable).UsingJobData(JobDataMap);
        }

        public override string ToString()
        {
            return "JobDetail '" + Key + "':  jobType: '" + (JobType == null ? null : JobType.FullName) + "'";
        }
    }
}
