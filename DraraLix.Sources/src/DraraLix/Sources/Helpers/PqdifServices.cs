using System.IO;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Sources
{
    /// <summary>Prepares the place a new source's PQDIF files go to.</summary>
    public static class PqdifServices
    {
        /// <summary>
        /// A source that stores its PQDIF files on disk gets its archive folder; the wizard's data
        /// context is not needed for that.
        /// </summary>
        public static void CreatePqdifFile(Source source, object context)
        {
            if (source.PqdifStorage == PqdifStorage.Disk && !string.IsNullOrWhiteSpace(source.PqdifStoragePath))
                Directory.CreateDirectory(source.PqdifStoragePath);
        }
    }
}
