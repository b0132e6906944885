// Stand-in for Quartz.NET 2.x: the job-detail interface its callers pass around.
using System;

namespace Quartz
{
    public interface IJobDetail
    {
        JobKey Key { get; }
        JobDataMap JobDataMap { get; }
        Type JobType { get; }
        bool Durable { get; }
        JobBuilder GetJobBuilder();
    }
}
