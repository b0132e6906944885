// Stand-in for Quartz.NET 2.x's IScheduler (the remote scheduler service, another program): its name.
namespace Quartz
{
    public interface IScheduler
    {
        string SchedulerName { get; }
    }
}
