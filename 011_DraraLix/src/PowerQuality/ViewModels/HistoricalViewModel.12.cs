using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    }
}
