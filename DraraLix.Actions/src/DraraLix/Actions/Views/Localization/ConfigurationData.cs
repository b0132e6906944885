using System.Configuration;

namespace DraraLix.Resources.Localization
{
    /// <summary>
    /// The client's settings, read from the appSettings of the program's config file
    /// (<c>CFG.AppSettings.Settings.DefaultLanguage</c>).
    /// </summary>
    internal sealed class ConfigurationData
    {
        internal static readonly ConfigurationData CFG = new ConfigurationData();

        internal ConfigurationData AppSettings { get { return this; } }

        internal ConfigurationData Settings { get { return this; } }

        internal string DefaultLanguage { get { return ConfigurationManager.AppSettings["DefaultLanguage"]; } }
    }
}
