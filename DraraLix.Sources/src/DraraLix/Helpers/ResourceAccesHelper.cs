using System.Net;

namespace DraraLix.Helpers
{
    /// <summary>Reads a web resource as text.</summary>
    public static class ResourceAccesHelper
    {
        /// <summary>The text the address answers with the query appended.</summary>
        public static string GetStreamFromUrl(string url, string query)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString(url + query);
            }
        }
    }
}
