using System;
using System.Collections.Generic;
using System.Globalization;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.Service.Helpers;
using DraraLix.Service.Proxies;
using KENWOINTERFACELib;

namespace DraraLix.Service
{
    /// <summary>What the auto recovery asks of the database and the devices, over DbProxy and the device proxies.</summary>
    internal static class ServiceManager
    {
        internal static DraraLixDbContext GetDbContext()
        {
            // Each call returns a new context, so the caller owns it and disposes it.
            return new DraraLixDbContext();
        }

        internal static List<Unit> LoadUnits()
        {
            return DbProxy.GetUnits();
        }

        /// <summary>Opens the SmartControl connection (address, port, password).</summary>
        internal static bool ClientsOpened(string address, int port, string password)
        {
            return SmartControlProxy.AddClient(address, port, password);
        }

        internal static bool GetWorkingTableSet(string address, out WorkingTableSet table)
        {
            return SmartControlProxy.ReadWorkingTable(address, out table);
        }

        internal static bool GetDataSet(string address, DateTime start, DateTime end, out DataSet dataSet)
        {
            return SmartControlProxy.ReadFlashRange(address, start, end, out dataSet);
        }

        /// <summary>The SmartLogger's device id in its portal: the path of its data.</summary>
        internal static bool GetSmartLoggerDeviceDataPath(string url, string deviceName, string port, out string deviceId)
        {
            // The proxy takes the device name before the url, unlike this method's parameter
            // order.
            return SmartLoggerProxy.ReadDeviceId(deviceName, url, port, out deviceId);
        }

        internal static bool GetSmartLoggerDeviceData(string deviceId, string url, string port, DateTime start, DateTime end, out SmartLoggerDeviceData data)
        {
            // A proxy success with a null result or null values still counts as failure, so a true
            // result means data.values is non-null.
            return SmartLoggerProxy.ReadMemoryValues(deviceId, url, port, start, end, out data) && data != null && data.values != null;
        }

        /// <summary>1-based position of the channel's address among the device's channels; 0 when absent.</summary>
        internal static int SmartLoggerDeviceChannelIndex(List<int> addresses, int address)
        {
            // IndexOf gives -1 when the address is missing, so +1 maps that to 0. With [10, 20,
            // 30], address 20 gives 2 and 40 gives 0. For a repeated address, the first match
            // counts.
            return addresses == null ? 0 : addresses.IndexOf(address) + 1;
        }

        /// <summary>The value in the local number format and its delta to the previous value (ValueHandler).</summary>
        internal static string ReplaceDecimalSeparatorWithTargetSeparator(string value, Channel channel, string convSep1, string convSep2, string previous, out string delta)
        {
            return ValueHandler.ProcessValue(value, channel, convSep1, convSep2, previous, out delta);
        }

        internal static CultureInfo GetEnglishCultureInfo()
        {
            // A fixed culture, so the parsing does not depend on the machine's locale.
            return CultureInfo.GetCultureInfo("en-US");
        }

        internal static string GetFlattenedExceptionPrefixedDetails(string prefix, int sourceId, int channelId, string message)
        {
            // For example, ("Recovery", 3, 7, "timeout") gives "Recovery source 3, channel 7:
            // timeout".
            return prefix + " source " + sourceId + ", channel " + channelId + ": " + message;
        }

        internal static bool UseAlignedTimestamps()
        {
            return SystemSettings.SynchronizeReadingWithClock;
        }

        internal static DateTime GetNextAlignedTimestamp(Channel channel, DateTime after)
        {
            return Calculate.NextCollectTime(channel, after);
        }

        internal static double GetUnitConversionFactorForChannel(Channel channel)
        {
            // A missing unit or a factor of 0 gives 1, so scaling leaves the value unchanged
            // instead of zeroing it.
            return channel.Unit == null || channel.Unit.ConversionFactor == 0 ? 1d : channel.Unit.ConversionFactor;
        }

        internal static void SetLastRecordedValue(Channel channel, RecordedValue value)
        {
            channel.ResetNextRecordingDateAfter(value);
        }

        internal static void SetRecoveryToRecovered(Recovery recovery)
        {
            DbProxy.SetProcessedRecovery(recovery);
        }
    }
}
