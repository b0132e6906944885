using System;
using System.IO;

namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// Where the client finds the settings it shares with the scheduler service.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The shared config file, Communication.config beside the program; its applicationSettings
        /// name the scheduler service's address (Resources.Strings gives the names).
        /// </summary>
        public static string CommunicationPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Communication.config"); }
        }
    }
}
