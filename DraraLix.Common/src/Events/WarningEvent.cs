using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.Events
{
    /// <summary>
    /// A warning text; the shell shows it as a notification.
    /// </summary>
    public class WarningEvent : PubSubEvent<string>
    {
    }
}
