namespace DraraLix.PowerQuality.Properties
{
    /// <summary>
    /// The user's report choices, kept between runs of the client (user settings of this module).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool BooleanFilter
        {
            get { return ((bool)(this["BooleanFilter"])); }
            set { this["BooleanFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Minute10TrendOn
        {
            get { return ((bool)(this["Minute10TrendOn"])); }
            set { this["Minute10TrendOn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Minute15TrendOn
        {
            get { return ((bool)(this["Minute15TrendOn"])); }
            set { this["Minute15TrendOn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EventOn
        {
            get { return ((bool)(this["EventOn"])); }
            set { this["EventOn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Voltage
        {
            get { return ((bool)(this["Voltage"])); }
            set { this["Voltage"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Current
        {
            get { return ((bool)(this["Current"])); }
            set { this["Current"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Power
        {
            get { return ((bool)(this["Power"])); }
            set { this["Power"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Waveform
        {
            get { return ((bool)(this["Waveform"])); }
            set { this["Waveform"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Harmonics
        {
            get { return ((bool)(this["Harmonics"])); }
            set { this["Harmonics"] = value; }
        }
    }
}
