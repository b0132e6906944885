using DraraLix.Licensing;

namespace Support
{
    // Names the obfuscator gave to the calls it moved out of its callers.
    internal static class Holder294
    {
        internal static LogicNP.CryptoLicensing.CryptoLicense Get(ProductLicense license)
        {
            return license.License;
        }
    }

    internal static class SingletonHolder448
    {
        internal static bool Check(LogicNP.CryptoLicensing.CryptoLicense license, int feature)
        {
            return license.IsFeaturePresentEx(feature);
        }
    }
}
