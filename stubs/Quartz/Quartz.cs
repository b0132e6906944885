// Stand-in for Quartz.NET 2.x: the job-detail interface its callers pass around.
namespace Quartz
{
    public interface IJobDetail
    {
        JobDataMap JobDataMap { get; }
    }
}
