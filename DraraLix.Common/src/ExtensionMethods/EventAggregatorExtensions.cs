using System;
using DraraLix.Common.Helpers;
using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Common.ExtensionMethods
{
    /// <summary>
    /// Messages and errors published through the event aggregator, by the shared MessageSender,
    /// to the shell's message and error windows.
    /// </summary>
    public static class EventAggregatorExtensions
    {
        public static void ShowMessage(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendNotification(ag, title, message);
        }

        public static void ShowException(this IEventAggregator ag, string title, Exception ex)
        {
            MessageSender.SendException(ag, title, ex);
        }

        public static void ShowLogMessage(this IEventAggregator ag, string title, Exception ex)
        {
            MessageSender.SendException(ag, title, ex);
        }

        public static void ShowLogMessage(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendErrorMessage(ag, title, message);
        }

        /// <summary>
        /// Asks for the current chart appearances; no part of the client keeps appearances to
        /// send, so the graphs keep their own.
        /// </summary>
        public static void RequestCurrentAppearances(this IEventAggregator ag)
        {
        }
    }
}
