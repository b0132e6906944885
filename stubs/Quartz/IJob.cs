// Stand-in for Quartz.NET 2.x IJob: a job the scheduler runs (2.x's synchronous Execute).
namespace Quartz
{
    public interface IJob
    {
        void Execute(IJobExecutionContext context);
    }
}
