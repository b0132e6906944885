/*
 * Declares what a historical view binds to: three source slots, a tree of checkable items, series
 * and comment data, a start and end time, chart style flags, chart axes and series, and harmonics
 * and interharmonics tables. The view hands its own grid, charts and legends back through settable
 * properties. Commands act on markers, limits, comments, scaling, screenshots and graph
 * generation, and the three Prism navigation callbacks are declared here as well.
 */
using System.Data;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Common.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using DraraLix.Common.Interfaces;

namespace DraraLix.PowerQuality.Interfaces
{
    public interface IHistoricalViewModel
    {
        ObservableCollection<Source> Sources { get; }

        Source Source1 { get; }
        Source Source2 { get; }
        Source Source3 { get; }

        ObservableCollection<TreeItem> TreeItems { get; }
        /// <summary>
        /// Each entry is its own observable collection; the outer List raises no change
        /// notifications, so bindings do not see entries being added to it or replaced.
        /// </summary>
        List<ObservableCollection<SeriesData>> SeriesData { get; }
        List<ObservableCollection<SeriesData>> CommentData { get; }

        DateTime StartDateTime { get; }
        DateTime EndDateTime { get; }

        /// <summary>
        /// Five style flags, each matching a Show...GraphCommand declared below.
        /// </summary>
        bool ShowColumnGraph { get; }
        bool ShowLineGraph { get; }
        bool ShowScatterGraph { get; }
        bool ShowSplineGraph { get; }
        bool ShowStepLineGraph { get; }

        List<AxisCollection> GraphAxes { get; }
        List<SeriesCollection> GraphSeries { get; }
        AxisCollection PreviewGraphAxes { get; }
        SeriesCollection PreviewGraphSeries { get; }

        /// <summary>
        /// One harmonics and one interharmonics table for each of U1, U2 and U3, six tables in all.
        /// </summary>
        DataTable HarmonicsU1 { get; }
        DataTable HarmonicsU2 { get; }
        DataTable HarmonicsU3 { get; }
        DataTable InterharmonicsU1 { get; }
        DataTable InterharmonicsU2 { get; }
        DataTable InterharmonicsU3 { get; }

        #region UIElements

        /// <summary>
        /// Setters let the view hand its own chart, grid and legend controls to the view model.
        /// </summary>
        UIElement View { get; set; }
        Grid Grid { get; set; }
        XamDataChart Graph1 { get; set; }
        XamDataChart Graph2 { get; set; }
        XamDataChart Graph3 { get; set; }
        FrameworkElement Legenda { get; set; }
        FrameworkElement Legenda1 { get; set; }
        FrameworkElement Legenda2 { get; set; }
        FrameworkElement Legenda3 { get; set; }

        #endregion

        #region commands
        DelegateCommand<int?> AddMarkerCommand { get; }
        DelegateCommand<int?> SetLimitCommand { get; }
        DelegateCommand<int?> AddCommentCommand { get; }
        DelegateCommand AutoScaleCommand { get; }
        DelegateCommand SaveScreenshotCommand { get; }
        DelegateCommand PrintScreenshotCommand { get; }
        DelegateCommand ShowColumnGraphCommand { get; }
        DelegateCommand ShowLineGraphCommand { get; }
        DelegateCommand ShowScatterGraphCommand { get; }
        DelegateCommand ShowSplineGraphCommand { get; }
        DelegateCommand ShowStepLineGraphCommand { get; }
        DelegateCommand OkCommand { get; }
        /// <summary>
        /// A bool? argument lets a binding pass true, false or no value.
        /// </summary>
        DelegateCommand<bool?> GenerateGraphCommand { get; }
        DelegateCommand<TreeItem> TreeItemCheckChangedCommand { get; }
        DelegateCommand ClearSelectionCommand { get; }
        #endregion

        bool HasErrors { get; }
        string ErrorMessage { get; }

        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
        event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// These match the members of Prism's INavigationAware, though this interface does not
        /// inherit from it.
        /// </summary>
        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
