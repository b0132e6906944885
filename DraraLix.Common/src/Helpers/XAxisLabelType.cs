/*
 * Four x-axis label formats, numbered explicitly from zero so stored values stay fixed.
 */
namespace DraraLix.Common.Helpers
{
    public enum XAxisLabelType
    {
        DateTime = 0,
        Date = 1,
        Time = 2,
        TimeWithMilliseconds = 3
    }
}
