// Stand-in for Quartz.NET 2.x SimpleTriggerImpl: fires at its start time and then RepeatCount more times
// every RepeatInterval (a trigger built with no schedule fires once).
using System;

namespace Quartz.Impl.Triggers
{
    [Serializable]
    public class SimpleTriggerImpl : AbstractTrigger
    {
        public int RepeatCount { get; set; }
        public TimeSpan RepeatInterval { get; set; }
    }
}
