using System.Collections.ObjectModel;
using System.Linq;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.DataLayer
{
    /// <summary>
    /// Queries and change checks the client's base-data screens run on the context.
    /// </summary>
    public static class ContextExtensions
    {
        /// <summary>
        /// How many of the newest log items the log screen shows.
        /// </summary>
        public const int LatestLogItemsCount = 1000;

        /// <summary>
        /// The newest log items, newest first.
        /// </summary>
        public static ObservableCollection<LogItem> GetLogItemsLatest(this IQueryable<LogItem> logItems)
        {
            return new ObservableCollection<LogItem>(logItems.OrderByDescending(l => l.Timestamp).Take(LatestLogItemsCount).ToList());
        }

        /// <summary>
        /// All serial ports by name.
        /// </summary>
        public static ObservableCollection<SerialPort> GetAllSerialPortsOrdered(this IQueryable<SerialPort> serialPorts)
        {
            return new ObservableCollection<SerialPort>(serialPorts.OrderBy(p => p.Name).ToList());
        }

        /// <summary>
        /// Detects the changes made to tracked entities and tells whether there is anything to save. The
        /// audit fields (LastEditor, LastEditDate) of added and modified entities are stamped by SaveChanges.
        /// </summary>
        public static bool DetectChangesAndSetAuditFields(this IDraraLixDbContext context)
        {
            context.ChangeTracker.DetectChanges();
            return context.HasChanges;
        }
    }
}
