namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// Texts of the actions screen, and the names of the entities' computed properties whose
    /// change is no edit.
    /// </summary>
    internal static class Strings
    {
        internal const string ConfirmationTitle = "Please confirm";
        internal const string ConfirmDeleteItem = "Do you want to delete the selected item?";
        internal const string CommandFailed = "The command failed";
        internal const string AreFieldsValidForSendingMail = "AreFieldsValidForSendingMail";
        internal const string AreFieldsChangable = "AreFieldsChangable";
    }
}
