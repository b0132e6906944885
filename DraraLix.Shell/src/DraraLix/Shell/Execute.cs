using System;
using System.Windows;

namespace DraraLix.Shell
{
    /// <summary>
    /// Runs an action on the UI thread: at once when called there (or when there is no application),
    /// otherwise through the application's dispatcher, waiting for it.
    /// </summary>
    internal static class Execute
    {
        internal static void OnUIThread(Action action)
        {
            if (Application.Current == null || Application.Current.Dispatcher.CheckAccess())
                action();
            else
                Application.Current.Dispatcher.Invoke(action);
        }
    }
}
