using DraraLix.Actions.Interfaces;
using DraraLix.Licensing;

namespace DraraLix.DataLayer.Papers
{
    /// <summary>
    /// The licence a screen's view model holds, whose features decide what the screen may do.
    /// </summary>
    internal static class StatusManagement
    {
        internal static LicenseStatus GetLicenseStatus(IRecoverViewModel vm)
        {
            return new LicenseStatus { Features = vm.License };
        }

        internal sealed class LicenseStatus
        {
            internal ProductLicense Features { get; set; }
        }
    }
}
