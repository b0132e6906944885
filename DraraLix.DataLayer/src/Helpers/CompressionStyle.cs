/*
 * Compression scope: none, the whole file, or each record.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum CompressionStyle
    {
        None = 0,
        TotalFile = 1,
        RecordLevel = 2
    }
}
