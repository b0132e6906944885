// Stand-in for Quartz.NET 2.x IJobExecutionContext: what a running job is handed.
namespace Quartz
{
    public interface IJobExecutionContext
    {
        IScheduler Scheduler { get; }
        IJobDetail JobDetail { get; }
        ITrigger Trigger { get; }
    }
}
