using System.Collections.Generic;
using System.Globalization;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Alert
{
    /// <summary>The channels of each writer whose limits raise alerts.</summary>
    internal static class LimitTask
    {
        /// <summary>
        /// Keyed by the writer's SourceId. The dictionary is also its own lock, and every read and
        /// write takes it.
        /// </summary>
        private static readonly Dictionary<int, HashSet<int>> LimitChannels = new Dictionary<int, HashSet<int>>();

        /// <summary>Registers the writer's channels that have limits (a span of 0.001 or more).</summary>
        internal static void AddLimitTask(WriterProxy writer, List<Channel> channels)
        {
            var ids = new HashSet<int>();
            foreach (Channel channel in channels)
            {
                // A span under 0.001 counts as no limits, so a channel with equal lower and upper
                // limits is never registered and never alerts.
                if (System.Math.Abs(channel.LowerLimit - channel.UpperLimit) >= 0.001)
                    ids.Add(channel.Id);
            }
            lock (LimitChannels)
            {
                // A new registration replaces the writer's whole set, so a channel whose limits
                // were removed drops out.
                LimitChannels[writer.SourceId] = ids;
            }
        }

        internal static bool HasLimits(WriterProxy writer, Channel channel)
        {
            HashSet<int> ids;
            lock (LimitChannels)
            {
                return LimitChannels.TryGetValue(writer.SourceId, out ids) && ids.Contains(channel.Id);
            }
        }
    }

    /// <summary>Mails an alert for a registered channel whose value is outside its limits.</summary>
    internal static class AlertSender
    {
        internal static void SendAlert(WriterProxy writer, Channel channel)
        {
            double value;
            // No alert without a current value or when Value1 does not parse as a number in the
            // current culture.
            if (!LimitTask.HasLimits(writer, channel) || channel.CurrentValue == null ||
                !double.TryParse(channel.CurrentValue.Value1, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return;
            // Both bounds are inside: with limits 0 to 10, a value of 10 sends nothing and 10.5
            // sends a mail.
            if (value >= channel.LowerLimit && value <= channel.UpperLimit)
                return;
            string error;
            // The stamp and the numbers are written in the current culture, so the mail shows the
            // machine's local format.
            EmailProxy.SendMail(channel.CurrentValue.Timestamp.ToString(CultureInfo.CurrentCulture), writer.Description, channel.Name,
                string.Format(CultureInfo.CurrentCulture, "{0} is outside the limits {1} to {2}", value, channel.LowerLimit, channel.UpperLimit), out error);
        }
    }
}
