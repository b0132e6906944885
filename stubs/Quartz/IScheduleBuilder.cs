// Stand-in for Quartz.NET 2.x IScheduleBuilder: makes the trigger of one kind of schedule.
using Quartz.Impl.Triggers;

namespace Quartz
{
    public interface IScheduleBuilder
    {
        AbstractTrigger Build();
    }
}
