// Texts of the OPC server list, in their plainest English form.
namespace DraraLix.Sources.Localization
{
    public static class Strings
    {
        /// <summary>The host name that stands for this machine.</summary>
        public static string LocalHost { get { return "localhost"; } }
        public static string ConnectionError { get { return "The host {0} cannot be reached."; } }
        public static string ConnectionError1 { get { return "The OPC servers cannot be listed."; } }
    }
}
