namespace DraraLix.Shell.Properties
{
    using global::App;
    using System;
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings) ApplicationSettingsBase.Synchronized(new Settings());

        public Settings()
        {
        }

        public static Settings Default
        {
            get
            {
                try
                {
                    return defaultInstance;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception);
                    throw;
                }
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellTop
        {
            get
            {
                try
                {
                    return (double) this[EmbeddedResourceLoader.zl(12409)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this[EmbeddedResourceLoader.zl(12409)] = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogSetterError(exception, this, value);
                    throw;
                }
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellLeft
        {
            get
            {
                try
                {
                    return (double) this[EmbeddedResourceLoader.zl(12426)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this[EmbeddedResourceLoader.zl(12426)] = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogSetterError(exception, this, value);
                    throw;
                }
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellWidth
        {
            get
            {
                try
                {
                    return (double) this[EmbeddedResourceLoader.zl(12445)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this[EmbeddedResourceLoader.zl(12445)] = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogSetterError(exception, this, value);
                    throw;
                }
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellHeight
        {
            get
            {
                try
                {
                    return (double) this[EmbeddedResourceLoader.zl(12466)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this[EmbeddedResourceLoader.zl(12466)] = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogSetterError(exception, this, value);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("DraraLix_Service.license")]
        public string ServiceLicenseFile
        {
            get
            {
                try
                {
                    return (string) this[EmbeddedResourceLoader.zl(12489)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("DraraLixQuartzScheduler")]
        public string SchedulerName
        {
            get
            {
                try
                {
                    return (string) this[EmbeddedResourceLoader.zl(12526)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("555")]
        public int SchedulerPort
        {
            get
            {
                try
                {
                    return (int) this[EmbeddedResourceLoader.zl(12553)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("DraraLix_Client.license")]
        public string ClientLicenseFile
        {
            get
            {
                try
                {
                    return (string) this[EmbeddedResourceLoader.zl(12580)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("60")]
        public int CommandTimeout
        {
            get
            {
                try
                {
                    return (int) this[EmbeddedResourceLoader.zl(12615)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("default")]
        public string Culture
        {
            get
            {
                try
                {
                    return (string) this[EmbeddedResourceLoader.zl(12644)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string SchedulerServer
        {
            get
            {
                try
                {
                    return (string) this[EmbeddedResourceLoader.zl(12659)];
                }
                catch (Exception exception)
                {
                    ExceptionLogger.LogGetterError(exception, this);
                    throw;
                }
            }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellMinWidth
        {
            get { return (double) this["ShellMinWidth"]; }
            set { this["ShellMinWidth"] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("0")]
        public double ShellMinHeight
        {
            get { return (double) this["ShellMinHeight"]; }
            set { this["ShellMinHeight"] = value; }
        }
    }
}
