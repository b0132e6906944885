/*
 * Compression algorithms; the values are not contiguous, because PKZip is 64.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum CompressionAlgorithm
    {
        None = 0,
        ZLib = 1,
        PKZip = 64
    }
}
