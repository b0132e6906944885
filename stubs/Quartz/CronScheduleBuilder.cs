// Stand-in for Quartz.NET 2.x CronScheduleBuilder: a schedule by a cron expression, checked as Quartz
// checks its shape: seconds, minutes, hours, day of month, month, day of week and an optional year, with
// "?" in exactly one of the two day fields.
using System;
using Quartz.Impl.Triggers;

namespace Quartz
{
    public class CronScheduleBuilder : IScheduleBuilder
    {
        private readonly string _cronExpression;

        protected CronScheduleBuilder(string cronExpression)
        {
            _cronExpression = cronExpression;
        }

        public static CronScheduleBuilder CronSchedule(string cronExpression)
        {
            var fields = (cronExpression ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 6 || fields.Length > 7)
                throw new FormatException("Unexpected end of expression.");
            if ((fields[3] == "?") == (fields[5] == "?"))
                throw new FormatException("Support for specifying both a day-of-week AND a day-of-month parameter is not implemented.");
            return new CronScheduleBuilder(string.Join(" ", fields));
        }

        public AbstractTrigger Build()
        {
            return new CronTriggerImpl { CronExpressionString = _cronExpression };
        }
    }
}
