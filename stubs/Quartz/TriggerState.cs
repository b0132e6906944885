// Stand-in for Quartz.NET 2.x TriggerState.
namespace Quartz
{
    public enum TriggerState
    {
        Normal,
        Paused,
        Complete,
        Error,
        Blocked,
        None
    }
}
