using DraraLix.Common.Messages;

namespace DraraLix.Resources.Definitions
{
    /// <summary>
    /// Fixed texts of the shell's messages.
    /// </summary>
    public static class Texts
    {
        public const string LicenceMissing = "No licence is registered for this installation. The application will close.";
        public const string ApplicationFatalErrorTitle = "Error";
    }

    /// <summary>
    /// The parts of a confirmation request that the shell's message window shows.
    /// </summary>
    public static class TextHandler
    {
        public static string GetMessageTitle(ConfirmationMessage message)
        {
            return message.Title;
        }

        public static string GetMessage(ConfirmationMessage message)
        {
            return message.Message;
        }

        /// <summary>A confirmation request carries no details.</summary>
        public static string GetDetailedInformation(ConfirmationMessage message)
        {
            return null;
        }
    }
}
