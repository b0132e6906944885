using DraraLix.Licensing;

namespace App
{
    /// <summary>
    /// The licence feature check: true when the validated licence carries the feature (Features).
    /// </summary>
    internal static class StaticHolder53
    {
        internal static bool aje(ProductLicense license, int feature)
        {
            return license.Allows(feature);
        }
    }
}
