namespace DraraLix.DataLayer.AppSettings
{
    /// <summary>
    /// Settings of the data layer read from the application's config file, with their defaults.
    /// </summary>
    [global::System.Configuration.SettingsGroupNameAttribute("DraraLix.General.Properties.Settings")]
    internal sealed class AppSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static readonly AppSettings instance = ((AppSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new AppSettings())));

        public static AppSettings Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Timeout in seconds of long-running database commands.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int LongCommandTimeout
        {
            get
            {
                return ((int)(this["LongCommandTimeout"]));
            }
        }
    }
}
