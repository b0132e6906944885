// Stand-in for Quartz.NET 2.x IntervalUnit.
namespace Quartz
{
    public enum IntervalUnit
    {
        Millisecond,
        Second,
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year
    }
}
