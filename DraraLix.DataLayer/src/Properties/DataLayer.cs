/*
 * Exposes three read-only application settings through one shared instance and offers regex checks
 * for email and URL strings. Each setting reads the base indexer under a name returned by
 * ManifestResourceLoader.GetString2, and the attribute default applies when configuration supplies
 * no value. Both validators treat null as valid and otherwise match against a pattern fetched the
 * same way.
 */
namespace DraraLix.DataLayer.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    [global::System.Configuration.SettingsGroupNameAttribute("DraraLix.General.Properties.Settings")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {

        public Settings()
        {
        }

        /// <summary>
        /// Created once when the type initializes; Synchronized wraps it so threads reading Default
        /// share one thread-safe settings object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool InsertSampleData
        {
            get
            {
                // The indexer returns object, so the cast relies on the stored value being a bool,
                // as the "False" default is.
                return ((bool)(this[global::Support.ManifestResourceLoader.GetString2(132994)]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TEST")]
        public string SchedulerServer
        {
            get
            {
                return ((string)(this[global::Support.ManifestResourceLoader.GetString2(133027)]));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int CommandTimeout
        {
            get
            {
                // Cast to int; with no configured value the "30" default is converted and
                // returned.
                return ((int)(this[global::Support.ManifestResourceLoader.GetString2(133058)]));
            }
        }
    }
}
namespace DraraLix.DataLayer.Helpers
{

    internal static class Utilities
    {
        internal static bool IsValidEmail(string inputEmail)
        {
            string strRegex = default(string);
            global::System.Text.RegularExpressions.Regex re = default(global::System.Text.RegularExpressions.Regex);
            // Null passes as valid, so a missing optional email is accepted, while an empty string
            // still goes to the pattern.
            if (inputEmail == null) return true;
            strRegex = global::Support.ManifestResourceLoader.GetString2(133087);
            // A fresh Regex is built from the fetched pattern on every call; nothing is cached
            // between calls.
            re = new global::System.Text.RegularExpressions.Regex(strRegex);
            return (re.IsMatch(inputEmail));
        }
        internal static bool IsValidUrl(string url)
        {
            string regex = default(string);
            global::System.Text.RegularExpressions.Regex re = default(global::System.Text.RegularExpressions.Regex);
            // Same rule as for email: a null URL counts as valid.
            if (url == null) return true;
            regex = global::Support.ManifestResourceLoader.GetString2(133323);
            // IgnoreCase lets the pattern match letters in either case.
            re = new global::System.Text.RegularExpressions.Regex(regex, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);
            return (re.IsMatch(url));
        }
    }
}
