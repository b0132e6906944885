using System.IO;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Helpers
{
    /// <summary>Context and folder helpers of the collection service.</summary>
    public static class Helper
    {
        public static DraraLixDbContext GetDataContext()
        {
            return new DraraLixDbContext();
        }

        /// <summary>True when an archiving folder is given and exists.</summary>
        public static bool IsArchivingFolderSet(string path)
        {
            return !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
        }

        /// <summary>The exception with its type, message, inner exceptions and stack, as one text.</summary>
        public static string ExceptionString(System.Exception ex)
        {
            return ex == null ? string.Empty : ex.ToString();
        }
    }
}
