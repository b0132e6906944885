namespace DraraLix.Scheduling.Jobs.Resources
{
    /// <summary>
    /// The names under which the shared config file (Application.CommunicationPath) holds the
    /// scheduler service's address.
    /// </summary>
    public static class Strings
    {
        public const string ApplicationSettingGroupName = "applicationSettings";
        public const string ApplicationSettingName = "DraraLix.Scheduling.Jobs.Properties.Settings";
        public const string SchedulerIP = "SchedulerIP";
        public const string SchedulerPort = "SchedulerPort";
        public const string SchedulerServiceName = "SchedulerServiceName";
    }
}
