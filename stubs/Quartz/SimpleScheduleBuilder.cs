// Stand-in for Quartz.NET 2.x SimpleScheduleBuilder: the schedule a trigger gets when none is given
// (fire once).
using System;
using Quartz.Impl.Triggers;

namespace Quartz
{
    public class SimpleScheduleBuilder : IScheduleBuilder
    {
        private int _repeatCount;
        private TimeSpan _interval = TimeSpan.Zero;

        public static SimpleScheduleBuilder Create()
        {
            return new SimpleScheduleBuilder();
        }

        public AbstractTrigger Build()
        {
            return new SimpleTriggerImpl { RepeatCount = _repeatCount, RepeatInterval = _interval };
        }
    }
}
