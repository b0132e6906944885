// Stand-in for Quartz.NET 2.x AbstractTrigger: the parts every trigger has.
using System;

namespace Quartz.Impl.Triggers
{
    /// <summary>
    /// Holds a trigger's key, job key and firing span.
    /// </summary>
    [Serializable]
    public abstract class AbstractTrigger : ITrigger
    {
        public TriggerKey Key { get; set; }
        public JobKey JobKey { get; set; }
        public DateTimeOffset StartTimeUtc { get; set; }
        public DateTimeOffset? EndTimeUtc { get; set; }

        public override string ToString()
        {
            return "Trigger '" + Key + "':  triggerClass: '" + GetType().FullName + "'";
        }
    }
}
