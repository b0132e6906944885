// Stand-in for Quartz.NET 2.x DateBuilder: a local date and time as a DateTimeOffset.
using System;

namespace Quartz
{
    public class DateBuilder
    {
        public static DateTimeOffset DateOf(int hour, int minute, int second, int dayOfMonth, int month, int year)
        {
            return new DateTimeOffset(new DateTime(year, month, dayOfMonth, hour, minute, second, DateTimeKind.Local));
        }
    }
}
