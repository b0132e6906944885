using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Runtime.Events
{
    /// <summary>
    /// An error text of the runtime (a module menu item it cannot place); its shell shows it as an
    /// error message.
    /// </summary>
    public class RuntimeErrorEvent : PubSubEvent<string>
    {
    }
}
