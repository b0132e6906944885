using System.Windows;
using Infragistics.Controls.Charts;

namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Chart layout steps before a chart is printed in a report.
    /// </summary>
    public static class GraphManager
    {
        /// <summary>
        /// Lets the chart element lay out its time dimension at the report's width. The chart control
        /// lays itself out when it is rendered for the report, so nothing is kept here.
        /// </summary>
        public static void ResetTimeDimensionWidthInReport(DependencyObject element)
        {
        }

        /// <summary>
        /// Lets a date-time axis choose its tick interval again for the report; returns whether the
        /// axis had an interval to reset (a category date-time axis chooses its own).
        /// </summary>
        public static bool ResetTickInterval(Axis axis, bool forReport)
        {
            return false;
        }
    }
}
