/*
 * Declares what a scope or TenMs graph view binds to: a source and one observation, a single
 * series collection and a single comment collection, chart style flags, chart and preview axes and
 * series, and commands for markers, limits, comments, scaling, screenshots and chart style. The
 * view assigns its element, chart and legend through settable properties.
 */
using System.Windows;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.Classes;
using DraraLix.DataLayer.DataClasses;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DraraLix.PowerQuality.Interfaces
{
    public interface IScopeAndTenMsViewModel
    {
        Source Source { get; set; }
        Observation Observation { get; set; }
        /// <summary>
        /// Unlike the historical contract, these are single collections that hold the data for one
        /// chart.
        /// </summary>
        ObservableCollection<SeriesData> SeriesData { get; }
        ObservableCollection<SeriesData> CommentData { get; }

        bool ShowColumnGraph { get; }
        bool ShowLineGraph { get; }
        bool ShowScatterGraph { get; }
        bool ShowStepLineGraph { get; }

        AxisCollection GraphAxes { get; }
        SeriesCollection GraphSeries { get; }
        AxisCollection PreviewGraphAxes { get; }
        SeriesCollection PreviewGraphSeries { get; }

        UIElement UIElement { get; set; }
        XamDataChart Graph { get; set; }
        FrameworkElement Legenda { get;set; }
        /// <summary>
        /// One bool chooses between scope and TenMs preparation, so a single implementation serves
        /// both views; CleanUp is declared beside it.
        /// </summary>
        void Prepare(bool isScope);
        void CleanUp();

        #region commands
        DelegateCommand OkCommand { get; }
        DelegateCommand<int?> AddMarkerCommand { get; }
        DelegateCommand<int?> SetLimitCommand { get; }
        DelegateCommand<int?> AddCommentCommand { get; }
        DelegateCommand AutoScaleCommand { get; }
        DelegateCommand SaveScreenshotCommand { get; }
        DelegateCommand PrintScreenshotCommand { get; }
        DelegateCommand ShowColumnGraphCommand { get; }
        DelegateCommand ShowLineGraphCommand { get; }
        DelegateCommand ShowScatterGraphCommand { get; }
        DelegateCommand ShowStepLineGraphCommand { get; }
        #endregion

        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        event PropertyChangedEventHandler PropertyChanged;
    }
}
