using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Helpers;

namespace DraraLix.PowerQuality
{
    /// <summary>
    /// The module's exception traps: with the values of the failing call they write the exception to
    /// the trace and return (the caller rethrows); with the event aggregator they tell the user.
    /// </summary>
    public static class Logger
    {
        public static void ExceptionTrap(Exception exception, params object[] values)
        {
            Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
                string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
        }

        public static void ExceptionTrap(IEventAggregator ag, string title, Exception exception)
        {
            MessageSender.SendException(ag, title, exception);
        }
    }
}
