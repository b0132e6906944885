namespace DraraLix.Common.PublicClasses
{
    /// <summary>The file and folder pickers of the source views.</summary>
    public static class Dialogs
    {
        public static class BrowserDocument
        {
            /// <summary>A picker for a document to link to a source (any file).</summary>
            public static Microsoft.Win32.OpenFileDialog BrowseDocumentFile()
            {
                return new Microsoft.Win32.OpenFileDialog { Filter = "All files (*.*)|*.*", CheckFileExists = true };
            }
        }

        public static class BrowserFolder
        {
            public static System.Windows.Forms.FolderBrowserDialog BrowseFolder()
            {
                return new System.Windows.Forms.FolderBrowserDialog();
            }
        }
    }
}
