using DraraLix.Common.Helpers;

namespace DraraLix.Shell.Global
{
    /// <summary>
    /// Where the client and service licence files lie (beside the program when the setting says Local).
    /// </summary>
    public static class Constants
    {
        public static string ConfigPath
        {
            get { return DraraLixDirectories.GetApplicationDataDir(); }
        }

        public static class ServiceConstants
        {
            /// <summary>Suffix of the service's licence key file.</summary>
            public const string FileConfig = ".license";
        }
    }
}
