// Stand-in for Quartz.NET 2.x's IJob: a job the scheduler runs (another program, the scheduler service, runs them).
namespace Quartz
{
    public interface IJob
    {
    }
}
