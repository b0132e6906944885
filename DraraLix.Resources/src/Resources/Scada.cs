namespace DraraLix.Resources
{
    /// <summary>
    /// Texts of the SCADA screens' messages and captions.
    /// </summary>
    public static class Scada
    {
        /// <summary>
        /// These are const, so other assemblies compile the text into themselves; a change reaches
        /// them only after they are rebuilt.
        /// </summary>
        public const string CONST_CAPTION_DELETE_SCREEN = "Delete screen";
        public const string CONST_CAPTION_HINT = "Hint";
        /// <summary>
        /// Starts with a space so that, placed after a name, it reads "New screen (copy)".
        /// </summary>
        public const string CONST_COPY_SUFFIX = " (copy)";
        public const string CONST_MESSAGE_ASK_DELETE_SCREEN = "Do you want to delete the selected screen?";
        public const string CONST_MESSAGE_CHANGES_NOT_SAVED = "The changes have not been saved.";
        public const string CONST_MESSAGE_CONTROLPROPERTIES_NOT_CONFIGURED = "The control's properties are not configured.";
        public const string CONST_MESSAGE_ERROR_OCCURRED = "An error occurred.";
        public const string CONST_MESSAGE_SQL_EXCEPTION_OCCURRED = "A database error occurred.";
        public const string CONST_NAME = "New screen";
        public const string CONST_NAME_SUFFIX = "";
        public const string CONST_SCADA_CHANGE_SELECTION_ERROR = "The selection could not be changed.";
        public const string CONST_ERROR_READING_DATA = "Error reading data.";
        public const string CONFIRM_MESSAGE_DIALOG = "Do you want to switch?";
        /// <summary>
        /// Holds the word "Confirm"; the question text itself is in CONFIRM_MESSAGE_DIALOG.
        /// </summary>
        public const string CONFIRM_MESSAGE_QUESTION = "Confirm";
        public const string CONFIRM_MESSAGE_DELETE = "Do you want to delete the selected control?";
        public const string noname = "(no name)";
        public const string no_file_name = "(no file name)";
    }
}
