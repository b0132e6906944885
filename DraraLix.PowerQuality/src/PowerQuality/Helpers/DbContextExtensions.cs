using System.Linq;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.PowerQuality.Helpers
{
    public static class DbContextExtensions
    {
        /// <summary>
        /// After the power quality devices' settings are saved, reads the saved sources and channels
        /// back from the database, so the views show the values as stored.
        /// </summary>
        public static void DevicesConstantMeasurementChanged(this IDraraLixDbContext context)
        {
            foreach (var entry in context.ChangeTracker.Entries<Source>().ToList())
                entry.Reload();
            foreach (var entry in context.ChangeTracker.Entries<Channel>().ToList())
                entry.Reload();
        }
    }
}
