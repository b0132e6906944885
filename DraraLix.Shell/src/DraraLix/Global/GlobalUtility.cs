using System;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Global
{
    /// <summary>
    /// The version text, the table row count and the message box of the client's About and Home views.
    /// </summary>
    public static class GlobalUtility
    {
        /// <summary>The file version of the program file.</summary>
        public static string GetVersion(string executable)
        {
            return FileVersionInfo.GetVersionInfo(executable).FileVersion;
        }

        /// <summary>
        /// Counts the rows of every table of the database; the names of the tables that could not be
        /// counted go into failedTables, separated by commas.
        /// </summary>
        public static int CountAllTableRow(out string failedTables)
        {
            int count = 0;
            failedTables = string.Empty;
            using (DraraLixDbContext context = new DraraLixDbContext())
            {
                foreach (var property in typeof(DraraLixDbContext).GetProperties()
                             .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                {
                    try
                    {
                        count += ((IQueryable)property.GetValue(context)).Cast<object>().Count();
                    }
                    catch (Exception)
                    {
                        failedTables += (failedTables.Length > 0 ? ", " : "") + property.Name;
                    }
                }
            }
            return count;
        }

        public static MessageBoxResult GetResultOfMessageToUser(string message)
        {
            return MessageBox.Show(message);
        }
    }
}
