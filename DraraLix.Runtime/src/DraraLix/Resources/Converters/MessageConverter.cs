using System;
using DraraLix.Common.Messages;

namespace DraraLix.Resources.Converters
{
    /// <summary>
    /// The parts of a message or an exception that the runtime's message window shows.
    /// </summary>
    internal static class MessageConverter
    {
        public static string GetHeader(ConfirmationMessage message) { return message.Title; }
        public static string GetHeader(NotifyMessage message) { return message.Title; }
        public static string GetHeader(ErrorMessage message) { return message.Title; }

        public static string GetBody(ConfirmationMessage message) { return message.Message; }
        public static string GetBody(NotifyMessage message) { return message.Message; }
        public static string GetBody(ErrorMessage message) { return message.Message; }

        /// <summary>A confirmation request carries no details.</summary>
        public static string GetDetails(ConfirmationMessage message) { return null; }

        /// <summary>The exception's type and stack trace.</summary>
        public static string GetDetails(Exception exception) { return exception.GetType().FullName + Environment.NewLine + exception.StackTrace; }

        public static string GetMessage(Exception exception) { return exception.Message; }

        public static Exception GetInnerException(Exception exception) { return exception.InnerException; }
    }
}
