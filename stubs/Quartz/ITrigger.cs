// Stand-in for Quartz.NET 2.x ITrigger: a trigger's identity, its job and the span it fires in.
using System;

namespace Quartz
{
    public interface ITrigger
    {
        TriggerKey Key { get; }
        JobKey JobKey { get; }
        DateTimeOffset StartTimeUtc { get; }
        DateTimeOffset? EndTimeUtc { get; }
    }
}
