// Stand-in for Quartz.NET 2.x: the job-detail interface its callers pass around.
namespace Quartz
{
    public interface IJobDetail
    {
        JobKey Key { get; }

        System.Type JobType { get; }

        bool Durable { get; }

        JobDataMap JobDataMap { get; }
    }
}
