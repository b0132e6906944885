// Stand-in for Quartz.NET 2.x CalendarIntervalScheduleBuilder: a schedule every n calendar days.
using System;
using Quartz.Impl.Triggers;

namespace Quartz
{
    public class CalendarIntervalScheduleBuilder : IScheduleBuilder
    {
        private int _interval = 1;
        private IntervalUnit _intervalUnit = IntervalUnit.Day;

        public static CalendarIntervalScheduleBuilder Create()
        {
            return new CalendarIntervalScheduleBuilder();
        }

        public CalendarIntervalScheduleBuilder WithIntervalInDays(int intervalInDays)
        {
            if (intervalInDays <= 0) throw new ArgumentException("Interval must be a positive value.");
            _interval = intervalInDays;
            _intervalUnit = IntervalUnit.Day;
            return this;
        }

        public AbstractTrigger Build()
        {
            return new CalendarIntervalTriggerImpl { RepeatInterval = _interval, RepeatIntervalUnit = _intervalUnit };
        }
    }
}
