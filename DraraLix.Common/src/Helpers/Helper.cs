using System;
using System.Text;

namespace DraraLix.Common.Helpers
{
    public static class Helper
    {
        /// <summary>
        /// The messages of the exception and of its inner exceptions, one per line.
        /// </summary>
        public static string ExceptionMessages(Exception ex)
        {
            var sb = new StringBuilder();
            for (var e = ex; e != null; e = e.InnerException)
                sb.AppendLine(e.Message);
            return sb.ToString();
        }
    }
}
