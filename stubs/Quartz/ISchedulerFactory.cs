// Stand-in for Quartz.NET 2.x ISchedulerFactory.
namespace Quartz
{
    public interface ISchedulerFactory
    {
        IScheduler GetScheduler();
    }
}
