using System;
using System.Text;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// Encodes a report's tag list for the report data and the scheduled report job.
    /// </summary>
    internal static class Tools
    {
        internal static string String2Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
