namespace DraraLix.Runtime.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public Settings()
        {
        }
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                try
                {

                    return defaultInstance;
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DraraLix_Runtime.license")]
        public string RuntimeLicenseFile
        {
            get
            {
                try
                {

                    return ((string)(this["RuntimeLicenseFile"]));
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ShellTop
        {
            get
            {
                try
                {

                    return ((double)(this["ShellTop"]));
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    this["ShellTop"] = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ShellLeft
        {
            get
            {
                try
                {

                    return ((double)(this["ShellLeft"]));
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    this["ShellLeft"] = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ShellWidth
        {
            get
            {
                try
                {

                    return ((double)(this["ShellWidth"]));
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    this["ShellWidth"] = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double ShellHeight
        {
            get
            {
                try
                {

                    return ((double)(this["ShellHeight"]));
                }
                catch
                {
                    throw;
                }
            }
            set
            {
                try
                {

                    this["ShellHeight"] = value;
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.DefaultSettingValueAttribute("default")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Culture
        {
            get
            {
                try
                {

                    return ((string)(this["Culture"]));
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DraraLixQuartzScheduler")]
        public string SchedulerName
        {
            get
            {
                try
                {

                    return ((string)(this["SchedulerName"]));
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("555")]
        public string SchedulerPort
        {
            get
            {
                try
                {

                    return ((string)(this["SchedulerPort"]));
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string SchedulerServer
        {
            get
            {
                try
                {

                    return ((string)(this["SchedulerServer"]));
                }
                catch
                {
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ScadaScreens
        {
            get
            {
                try
                {

                    return ((string)(this["ScadaScreens"]));
                }
                catch
                {
                    throw;
                }
            }
        }



        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int ScreenInterval
        {
            get
            {
                try
                {

                    return ((int)(this["ScreenInterval"]));
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
