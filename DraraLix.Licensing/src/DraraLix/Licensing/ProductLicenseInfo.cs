namespace DraraLix.Licensing
{
    /// <summary>What a licence allows the source wizard: features and the devices that may be chosen.</summary>
    public class ProductLicenseInfo
    {
        private readonly ProductLicense _license;

        public ProductLicenseInfo(ProductLicense license)
        {
            _license = license;
            Devices = new LicensedDevices(this);
        }

        public LicensedDevices Devices { get; private set; }

        /// <summary>Only a valid licence holding the feature allows it.</summary>
        public bool HasFeature(ProductFeature feature)
        {
            return _license.Allows((int)feature);
        }

        public class LicensedDevices
        {
            private readonly ProductLicenseInfo _info;

            internal LicensedDevices(ProductLicenseInfo info)
            {
                _info = info;
            }

            /// <summary>
            /// A device type may be chosen under a valid licence; one that exports PQDIF files needs the
            /// PQDIF export feature too. A refusal gives its reason in the message.
            /// </summary>
            public bool IsDeviceSelectionValid(string deviceType, bool canExport, ref string message)
            {
                if (!_info._license.Allows((int)ProductFeature.PqdifExport) && canExport)
                {
                    message = "The licence does not allow PQDIF export devices: " + deviceType;
                    return false;
                }
                if (_info._license.License.Status != LogicNP.CryptoLicensing.LicenseStatus.Valid)
                {
                    message = _info._license.GetStatusDescription(_info._license.License.Status);
                    return false;
                }
                return true;
            }
        }
    }
}
