using System.Configuration;

namespace DraraLix.Licensing
{
    /// <summary>
    /// Whether the client runs as a demonstration, set by the program's config (appSettings
    /// "DemoLicense"); a demonstration leaves out the licensed commands.
    /// </summary>
    internal static class LicenseProvider
    {
        internal static bool IsDemoLicenseValid
        {
            get { return ConfigurationManager.AppSettings["DemoLicense"] == "true"; }
        }
    }
}
