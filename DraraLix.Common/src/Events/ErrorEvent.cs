using System;
using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.Events
{
    /// <summary>
    /// An error with the text that says what failed; the shell shows it as an error message.
    /// </summary>
    public class ErrorEvent : PubSubEvent<Exception>
    {
        public void Publish(string message, Exception exception)
        {
            Publish(new ApplicationException(message, exception));
        }
    }
}
