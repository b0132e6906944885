using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DraraLix.Common.Logging;

namespace DraraLix.Shell
{
    /// <summary>
    /// Small helpers the shell's views and view models call.
    /// </summary>
    internal static class ShellExtensions
    {
        /// <summary>Logs the exception with the values of the failing call; the caller rethrows.</summary>
        internal static void LogException(this Exception exception, params object[] values)
        {
            Logger.LogException(exception, values);
        }

        /// <summary>Whether the database can be reached.</summary>
        internal static bool IsAvailable(this DraraLix.DataLayer.Interfaces.IDraraLixDbContext context)
        {
            try
            {
                return context.Database.Exists();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Only a log item that nobody has acknowledged yet can be acknowledged.</summary>
        internal static bool CanBeAcknowledged(this DraraLix.DataLayer.DataClasses.LogItem logItem)
        {
            return logItem.AcknowledgedBy == null;
        }

        internal static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }

        /// <summary>Seconds since 1970-01-01 (UTC) as a date.</summary>
        internal static DateTime ConvertToDateTime(this int seconds)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
        }

        /// <summary>
        /// Sets the texts of the view's buttons (btnX) from the shell's strings (buttonXContent) where the
        /// strings hold one, through all of the view's elements (the name is that of the view).
        /// </summary>
        internal static void TranslateTexts(this FrameworkElement view, string name)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(view))
            {
                Button button = child as Button;
                if (button != null && button.Name.StartsWith("btn"))
                {
                    string text = Resources.ModuleStrings.ResourceManager.GetString("button" + button.Name.Substring(3) + "Content", Resources.ModuleStrings.Culture);
                    if (!string.IsNullOrEmpty(text))
                        button.Content = text;
                }
                else if (child is FrameworkElement)
                {
                    TranslateTexts((FrameworkElement)child, name);
                }
            }
        }
    }

    /// <summary>The account that acknowledges log items: the signed-in user.</summary>
    internal static class AccountCode
    {
        internal static string AccountCodeCurrent
        {
            get { return Environment.UserName; }
        }
    }

    /// <summary>The time stamps written to the database are UTC.</summary>
    internal static class TimeStamp
    {
        internal static DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
