using System;
using System.Threading.Tasks;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Runtime
{
    /// <summary>
    /// Small helpers the runtime's window calls.
    /// </summary>
    internal static class RuntimeExtensions
    {
        /// <summary>Waits for the task; true when it ran to completion.</summary>
        public static async Task<bool> IsCompletedSuccessfully(this Task task)
        {
            await task;
            return task.Status == TaskStatus.RanToCompletion;
        }

        /// <summary>Whether the database of the context's connection string can be reached.</summary>
        public static bool TestConnection(this DraraLixDbContext db)
        {
            try
            {
                return db.Database.Exists();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
