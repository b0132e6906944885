using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Infragistics.Controls.Charts;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.PowerQuality.Interfaces;
using Microsoft.Practices.Prism.Regions;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        /// <summary>
        /// One empty series list per chart (up to three sources are charted).
        /// </summary>
        private List<ObservableCollection<SeriesData>> GetSeriesData()
        {
            return new List<ObservableCollection<SeriesData>>
            {
                new ObservableCollection<SeriesData>(),
                new ObservableCollection<SeriesData>(),
                new ObservableCollection<SeriesData>()
            };
        }

        /// <summary>
        /// Freezes the chart's series brushes before the chart is drawn into the report's bitmap, so
        /// the report can use them outside the chart.
        /// </summary>
        private static void ReleaseBrush(XamDataChart chart)
        {
            foreach (Series series in chart.Series)
            {
                if (series.Brush != null && series.Brush.CanFreeze && !series.Brush.IsFrozen)
                    series.Brush = (Brush)series.Brush.GetCurrentValueAsFrozen();
            }
        }
    }
}
