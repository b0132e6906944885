// Stand-in for Quartz.NET 2.x ICalendar: times excluded from firing.
namespace Quartz
{
    public interface ICalendar
    {
        string Description { get; set; }
    }
}
