using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.Infrastructure.Events
{
    /// <summary>A short text for the shell's status bar.</summary>
    public class StatusBarNotifyEvent : PubSubEvent<string>
    {
    }
}
