// Stand-in for Quartz.NET 2.x IJobFactory: makes job instances for the scheduler.
namespace Quartz.Spi
{
    public interface IJobFactory
    {
        IJob NewJob(IJobExecutionContext context, IScheduler scheduler);
    }
}
