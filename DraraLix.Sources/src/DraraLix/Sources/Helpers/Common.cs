using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.Sources.Helpers
{
    /// <summary>Where the source wizard finds its device files, the client's culture and its error log.</summary>
    public static class Common
    {
        /// <summary>The device files (*.devicex) ship in the Devices folder beside the program.</summary>
        public static string DeviceDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices"); }
        }

        public static string CultureName { get; set; }

        public static void WriteToEventLog(string message)
        {
            System.Diagnostics.Trace.TraceError(message);
        }

        /// <summary>Logs the error and shows it to the user.</summary>
        public static void WriteToEventLog(IEventAggregator ag, string message, Exception ex)
        {
            WriteToEventLog(string.Concat(message, ": ", ex));
            DraraLix.Common.Helpers.MessageSender.SendException(ag, message, ex);
        }

        /// <summary>True when the database holds other serial ports than the context has loaded.</summary>
        public static bool IsSerialPortChangedOrAdded(IDraraLixDbContext context)
        {
            var stored = context.SerialPorts.AsNoTracking().Select(p => p.Id + p.Name).ToList();
            var loaded = context.SerialPorts.Local.Select(p => p.Id + p.Name).ToList();
            return stored.Count != loaded.Count || stored.Except(loaded).Any();
        }
    }
}
