using System;
using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.ExtensionMethods
{
    /// <summary>
    /// Messages and errors published through the event aggregator, to the shell's message and error
    /// windows.
    /// </summary>
    public static class EventAggregatorExtensions
    {
    }
}
