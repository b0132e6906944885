// Stand-in for Quartz.NET 2.x SchedulerContext: values shared with all jobs.
using System;

namespace Quartz
{
    [Serializable]
    public class SchedulerContext : JobDataMap
    {
    }
}
