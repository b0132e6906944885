using System.Windows;

namespace DraraLix.Common.Controls
{
    /// <summary>
    /// The client's message box.
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// Passes all four arguments unchanged to the WPF MessageBox and returns its result.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }
    }
}
