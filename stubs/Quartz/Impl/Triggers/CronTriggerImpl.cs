// Stand-in for Quartz.NET 2.x CronTriggerImpl: fires on the times its cron expression names.
using System;

namespace Quartz.Impl.Triggers
{
    [Serializable]
    public class CronTriggerImpl : AbstractTrigger
    {
        public string CronExpressionString { get; set; }
    }
}
