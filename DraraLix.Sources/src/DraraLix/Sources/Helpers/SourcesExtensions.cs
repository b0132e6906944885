using System;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.Helpers;

namespace DraraLix.Sources
{
    /// <summary>
    /// The sources module's short forms: messages to the user through the shell's message events
    /// (MessageSender), the values in play added to an exception, and a view taken out of a region.
    /// </summary>
    public static class SourcesExtensions
    {
        public static void ShowErrorMessage(this IEventAggregator ag, string title, Exception ex)
        {
            MessageSender.SendException(ag, title, ex);
        }

        public static void ShowInfoMessage(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendNotification(ag, title, message);
        }

        public static void ShowWarningMessage(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendNotification(ag, title, message);
        }

        public static void PublishErrorOccured(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendErrorMessage(ag, title, message);
        }

        public static void PublishExcetption(this IEventAggregator ag, string title, Exception ex)
        {
            MessageSender.SendException(ag, title, ex);
        }

        public static void Publish(this IEventAggregator ag, string title, Exception ex)
        {
            MessageSender.SendException(ag, title, ex);
        }

        public static void Publish(this IEventAggregator ag, string title, string message)
        {
            MessageSender.SendNotification(ag, title, message);
        }

        /// <summary>Adds the object the error happened in and the values in play to the exception's data.</summary>
        public static void AddContextInfo(this Exception ex, object source, params object[] values)
        {
            ex.Data["Source"] = source == null ? null : source.GetType().FullName;
            for (var i = 0; i < values.Length; i++)
                ex.Data["Value" + i] = Convert.ToString(values[i]);
        }

        /// <summary>Takes the views of the given type name out of the region, if the region exists.</summary>
        public static void RemoveOutletRegionValue(this IRegionManager rg, string regionName, string viewName)
        {
            if (!rg.Regions.ContainsRegionWithName(regionName))
                return;
            var region = rg.Regions[regionName];
            foreach (var view in region.Views.Where(v => v.GetType().Name == viewName).ToList())
                region.Remove(view);
        }
    }

    /// <summary>The title of messages about the client's log.</summary>
    public static class LogEntryExtension
    {
        public static string MessageLog()
        {
            return "Log";
        }
    }

    /// <summary>The region beside the overview and the details view removed from it when the overview is left.</summary>
    public static class VendorConstants
    {
        public const string SC_SC_VIEW_NAME_NAVS_OVERVIEW = StringResources.DETAILSREGION;
    }

    public static class DraraLixRegionConstants
    {
        public const string SC_RT_DETAILS_VIEW_KEY = ViewNames.SourceDetailsViewName;
    }
}
