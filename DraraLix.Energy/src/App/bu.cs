using DraraLix.Licensing;

namespace App
{
    /// <summary>
    /// Hands the module's licence on to the feature check (StaticHolder53.aje).
    /// </summary>
    internal static class bu
    {
        internal static ProductLicense aeu(ProductLicense license)
        {
            return license;
        }
    }
}
