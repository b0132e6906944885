// Stand-in for Quartz.NET 2.x CalendarIntervalTriggerImpl: fires every RepeatInterval calendar units
// from its start time.
using System;

namespace Quartz.Impl.Triggers
{
    [Serializable]
    public class CalendarIntervalTriggerImpl : AbstractTrigger
    {
        public int RepeatInterval { get; set; }
        public IntervalUnit RepeatIntervalUnit { get; set; }
    }
}
