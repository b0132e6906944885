using System.Data.Entity;
using System.Linq;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.Shell
{
    /// <summary>
    /// The database checks of the shell: whether the database exists, and dropping the edits made to the
    /// data the shell loaded.
    /// </summary>
    internal static class DraraLixDbSchema
    {
        internal static bool Exists(IDraraLixDbContext context)
        {
            return context.Database.Exists();
        }

        /// <summary>Reverts the context's unsaved changes: added rows go, edited and deleted rows get their stored values back.</summary>
        internal static void ClearTableData(IDraraLixDbContext context)
        {
            foreach (var entry in context.ChangeTracker.Entries().Where(e => e.State != EntityState.Unchanged).ToList())
            {
                if (entry.State == EntityState.Added)
                    entry.State = EntityState.Detached;
                else
                    entry.Reload();
            }
        }
    }
}
