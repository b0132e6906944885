using System.Collections.Generic;
using System.Globalization;
using DraraLix.DataLayer.Helpers;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Mediators
{
    /// <summary>The SmartLogger portal as the mediator reads it, over SmartLoggerProxy.</summary>
    internal static class SLProxy
    {
        internal const string SmartLoggerErrorMessages004 = "Column {0} is not in the data of {1}";

        /// <summary>Looks the device (by its identification) up in the portal's device list.</summary>
        internal static bool ValidateAddress(string key, string url, string port, out string deviceId)
        {
            return SmartLoggerProxy.ReadDeviceId(key, url, port, out deviceId);
        }

        internal static bool GetSmartLoggerData(string deviceId, string url, string port, out SmartLoggerDeviceData data)
        {
            return SmartLoggerProxy.ReadCurrentValues(deviceId, url, port, out data) && data != null && data.values != null && data.values.Count > 0;
        }

        /// <summary>1-based position of the column in the header; 0 when it is not there.</summary>
        internal static int ConvertChNameToColIndex(List<string> header, string name)
        {
            return header == null ? 0 : header.IndexOf(name) + 1;
        }

        /// <summary>The logger writes its times and numbers in the invariant culture.</summary>
        internal static CultureInfo CampbellCultureInfo()
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
