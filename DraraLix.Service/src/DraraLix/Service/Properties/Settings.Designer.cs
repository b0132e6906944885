namespace DraraLix.Service.Properties {
    using System;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        public Settings() {
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default 
        {
            get 
            {
                try {
                return Settings.defaultInstance;
                }catch (Exception ___e) {
                    ___e.LogException();
                    throw;
                }
            }
        }

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DraraLix_Service.license")]
        public string ServiceLicenseFile {
            get {
                try {
                    return ((string)(this["ServiceLicenseFile"]));
                }catch (Exception ___e) {
                    ___e.LogException(this);
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool InsertSampleData {
            get {
                try {
                    return ((bool)(this["InsertSampleData"]));
                }catch (Exception ___e) {
                    ___e.LogException(this);
                    throw;
                }
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Culture {
            get {
                try {
                    return ((string)(this["Culture"]));
                }catch (Exception e) {
                    e.LogException(this);
                    throw;
                }
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("240")]
        public int CommandTimeout {
            get {
                try {
                    return ((int)(this["CommandTimeout"]));
                }catch (Exception e) {
                    e.LogException(this);
                    throw;
                }
            }
        }
    }
}
