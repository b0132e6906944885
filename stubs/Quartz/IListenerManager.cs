// Stand-in for Quartz.NET 2.x IListenerManager: the scheduler's job and trigger listeners (none are called).
namespace Quartz
{
    public interface IListenerManager
    {
    }
}
