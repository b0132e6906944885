using System.Windows;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Sources.Helpers
{
    /// <summary>Prepares a history graph for printing: layout brought up to date, axis text in black, sizes for the page.</summary>
    public static class GraphPrint
    {
        /// <summary>The element's layout is measured and arranged anew, so the capture shows it as it now is.</summary>
        public static void ScaleGraphicElements(object element)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement != null)
                frameworkElement.UpdateLayout();
        }

        /// <summary>In report mode an axis writes its labels and title in black (for paper); out of it in white.</summary>
        public static void SetReportMode(Axis axis, bool reportMode)
        {
            var brush = new SolidColorBrush(reportMode ? Colors.Black : Colors.White);
            if (axis.LabelSettings != null)
                axis.LabelSettings.TextColor = brush;
            if (axis.TitleSettings != null)
                axis.TitleSettings.TextColor = brush;
        }

        /// <summary>The element's width (dimension 1) or height (any other), as laid out.</summary>
        public static double GetDimension(FrameworkElement element, int dimension)
        {
            if (element == null)
                return 0;
            return dimension == 1 ? element.ActualWidth : element.ActualHeight;
        }

        /// <summary>The shown graph is handed to the report as it is drawn; nothing needs converting beforehand.</summary>
        public static void ConvertGraphImage(IEventAggregator ag)
        {
        }
    }
}
