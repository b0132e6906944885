/*
 * A view model for a historical data page keeps the state of up to three sources, a channel tree,
 * a date period, a graph type, per-chart axes and series, and harmonic and interharmonic tables.
 * It also holds references to the view's grid, charts and legends. The constructor sets a default
 * period of one day ending now and a line graph, and picks CSV separators from the current
 * culture. Outside design mode it then creates the commands, each with its CanExecute guard, and
 * subscribes to aggregator events that rebuild the channel tree or react to a change of the
 * current source. Bindable properties notify through SetProperty, while the view references are
 * plain fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
    public partial class HistoricalViewModel: ValidatingViewModel, IHistoricalViewModel, INavigationAware
    {
        private IDraraLixDbContext _dbContext;

        private ObservableCollection<Source> _sources;

        /// <summary>
        /// Three source slots can be chosen. Of them, only Source1 gates a command in this code:
        /// the power table command is enabled while Source1 is not null.
        /// </summary>
        private Source _source1;
        private Source _source2;
        private Source _source3;

        private ObservableCollection<TreeItem> _treeItems;

        private ObservableCollection<XamMenuItem> _toolbarItems;

        /// <summary>
        /// Both lists are exposed through getter-only properties. Bindings see changes through the
        /// inner observable collections, not through replacement of the lists.
        /// </summary>
        private List<ObservableCollection<SeriesData>> _seriesData;
        private List<ObservableCollection<SeriesData>> _commentData;

        /// <summary>
        /// The period defaults to the last day in the constructor. Changing either end through its
        /// property sets _dateSelectionDirty.
        /// </summary>
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        private GraphType _graphType;

        private List<AxisCollection> _graphAxes;
        private List<SeriesCollection> _graphSeries;

        private AxisCollection _previewGraphAxes;
        private SeriesCollection _previewGraphSeries;

        /// <summary>
        /// One table per voltage, U1 to U3, for harmonics and, below, for interharmonics.
        /// </summary>
        private DataTable _harmonicsU1;
        private DataTable _harmonicsU2;
        private DataTable _harmonicsU3;

        private DataTable _interharmonicsU1;
        private DataTable _interharmonicsU2;
        private DataTable _interharmonicsU3;

        /// <summary>
        /// The two separators are readonly and are set once in the constructor. The pair is either
        /// ";" then "," or "," then ";".
        /// </summary>
        private readonly string _convSep1;
        private readonly string _convSep2;

        /// <summary>
        /// This flag is set when StartDateTime or EndDateTime actually changes. Nothing in this
        /// code clears it.
        /// </summary>
        private bool _dateSelectionDirty;

        /// <summary>
        /// The view's elements are held directly. Their properties raise no change notification.
        /// </summary>
        private UIElement viewElement;
        private Grid mainGrid;

        private XamDataChart chart1;
        private XamDataChart chart2;
        private XamDataChart chart3;

        private FrameworkElement legendPanel;
        private FrameworkElement legendPanel1;
        private FrameworkElement legendPanel2;
        private FrameworkElement legendPanel3;

        private DelegateCommand okCommand;
        private DelegateCommand<bool?> generateGraphCommand;
        private DelegateCommand<TreeItem> treeItemCheckChangedCommand;
        private DelegateCommand<int?> addMarkerCommand;
        private DelegateCommand<int?> setLimitCommand;
        private DelegateCommand<int?> addCommentCommand;
        private DelegateCommand autoScaleCommand;
        private DelegateCommand saveScreenshotCommand;
        private DelegateCommand printScreenshotCommand;
        private DelegateCommand columnGraphCommand;
        private DelegateCommand lineGraphCommand;
        private DelegateCommand scatterGraphCommand;
        private DelegateCommand showSplineGraphCommand;
        private DelegateCommand showStepLineGraphCommand;
        private DelegateCommand clearSelectionCommand;

        #region "Constructors"

        /// <summary>
        /// The order matters: defaults and separators are set first, and commands and subscriptions
        /// are created only when not in design mode.
        /// </summary>
        public HistoricalViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // DateTime.Now is read twice, start first, so the period is one day plus the few ticks
            // between the two reads. At 10:00 the start is 10:00 of the previous day.
            _startDateTime = DateTime.Now.AddDays(-1.0d);
            _endDateTime   = DateTime.Now;
            _graphType     = GraphType.Line;

            #region "Determine cultures CSV separator"

            // The display name is localized text. Lower-casing it lets the checks match Czech and
            // English names of French and Dutch cultures. For example, "French (France)" becomes
            // "french (france)", which contains "french".
            var culture = CultureInfo.CurrentCulture.DisplayName.ToLower();

            if (culture.Contains("francouzština") || culture.Contains("francouzský") || culture.Contains("nizozemština") || culture.Contains("nizozemský") || culture.Contains("french") || culture.Contains("dutch"))
            {
                // French and Dutch number formats use the comma as decimal mark, so these cultures
                // get the semicolon as the first separator.
                _convSep1 = ";"; _convSep2 = ",";
            }
            else
            {
                // All other cultures, including any display name in a language not listed above,
                // get the comma first.
                _convSep1 = ","; _convSep2 = ";";
            }

            #endregion

            // In design mode no command is created and no event is subscribed, so the command
            // properties stay null.
            if (!IsInDesignMode)
            {
                #region "Initalize commands"

                OkCommand = new DelegateCommand(Ok);

                // GenerateGraph is refused while the view model is busy. This keeps a second query
                // from being started over one that has not finished.
                GenerateGraphCommand = new DelegateCommand<bool?>(GenerateGraph, IsNotBusy);

                TreeItemCheckChangedCommand = new DelegateCommand<TreeItem>(TreeItemCheckChanged);

                // The marker index must be 0 to 5 inclusive, which is six values. Null, -1 or 6
                // disable the command.
                AddMarkerCommand = new DelegateCommand<int?>(AddMarker, i => i != null && i >= 0 && i <= 5);

                // The limit index must be 0 to 3 inclusive, which is four values.
                SetLimitCommand = new DelegateCommand<int?>(SetLimit, i => i != null && i >= 0 && i <= 3);

                // The comment index must be 0 to 6 inclusive, which is seven values.
                AddCommentCommand = new DelegateCommand<int?>(AddComment, i => i != null && i >= 0 && i <= 6);

                // Auto-scaling needs the first chart. CanExecute is evaluated only when the
                // command is asked to re-query, so a change of the chart must raise
                // CanExecuteChanged for the button state to follow.
                AutoScaleCommand = new DelegateCommand(AutoScale, HasPrimaryChart);

                // Screenshots and chart-type switches are disabled while there is no chart data.
                SaveScreenshotCommand = new DelegateCommand(SaveScreenshot, HasSeriesData);
                
                // Printing uses the same guard as saving, so both follow the presence of series
                // data together.
                PrintScreenshotCommand = new DelegateCommand(PrintScreenshot, HasSeriesData);

                ShowColumnGraphCommand  = new DelegateCommand(ColumnGraph, HasSeriesData);
                ShowLineGraphCommand    = new DelegateCommand(LineGraph, HasSeriesData);
                ShowScatterGraphCommand = new DelegateCommand(ScatterGraph, HasSeriesData);
                ShowSplineGraphCommand  = new DelegateCommand(SplineGraph, HasSeriesData);
                ShowStepLineGraphCommand= new DelegateCommand(StepLineGraph, HasSeriesData);

                // Clearing the tree selection has no CanExecute guard, so it is always enabled.
                ClearSelectionCommand = new DelegateCommand(UnselectTreeItems);

                // Paging moves the period; the graph buttons move the window of the chart they are given.
                ViewPowerTableCommand = new DelegateCommand(GenerateHarmonicData, () => Source1 != null);
                // Paging moves the whole period and needs series data, just like the screenshot
                // and chart-type commands.
                PreviousPageCommand = new DelegateCommand(PreviousPage, HasSeriesData);
                NextPageCommand = new DelegateCommand(NextPage, HasSeriesData);
                // The chart to move arrives as the command parameter. A null parameter disables
                // both graph commands.
                PreviousGraphCommand = new DelegateCommand<XamDataChart>(PreviousGraph, chart => chart != null);
                NextGraphCommand = new DelegateCommand<XamDataChart>(NextGraph, chart => chart != null);
                
                #endregion

                #region "Subscribe events"

                // SourcesChangedEvent and ChannelsChangedEvent both lead to RebuildTree, so a
                // change to either sources or channels rebuilds the channel tree. The returned
                // subscription tokens are not kept, so nothing here unsubscribes.
                _ag.GetEvent<SourcesChangedEvent>().Subscribe(RebuildTree);
                _ag.GetEvent<ChannelsChangedEvent>().Subscribe(RebuildTree);
                // A current source change goes to its own handler instead of rebuilding the tree.
                _ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(CurrentSourceChanged);

                #endregion
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Sources and TreeItems can only be replaced from inside the view model. Bindings are
        /// notified when the collection instance changes.
        /// </summary>
        public ObservableCollection<Source> Sources { get { return _sources; } private set { SetProperty(ref _sources, value); } }

        public Source Source1 { get { return _source1; } set { SetProperty(ref _source1, value); } }
        public Source Source2 { get { return _source2; } set { SetProperty(ref _source2, value); } }
        public Source Source3 { get { return _source3; } set { SetProperty(ref _source3, value); } }

        public ObservableCollection<TreeItem> TreeItems { get { return _treeItems; } private set { SetProperty(ref _treeItems, value); } }

        public List<ObservableCollection<SeriesData>> SeriesData { get {  return _seriesData; } }
        public List<ObservableCollection<SeriesData>> CommentData { get { return _commentData; } }

        /// <summary>
        /// SetProperty returns true only when the new value differs. Assigning the same date again
        /// leaves _dateSelectionDirty unchanged.
        /// </summary>
        public DateTime StartDateTime { get { return _startDateTime; } set { if (SetProperty(ref _startDateTime, value)) _dateSelectionDirty = true; } }
        public DateTime EndDateTime { get { return _endDateTime; } set { if (SetProperty(ref _endDateTime, value)) _dateSelectionDirty = true; } }

        public GraphType GraphType { get { return _graphType; } set { SetProperty(ref _graphType, value); } }
        
        /// <summary>
        /// These flags are computed from _graphType and have no setters. For any one of the five
        /// graph types exactly one flag is true, and for any other value all are false.
        /// </summary>
        public bool ShowColumnGraph { get { return _graphType == GraphType.Column; } }
        public bool ShowLineGraph { get { return _graphType == GraphType.Line; } }
        public bool ShowScatterGraph { get { return _graphType == GraphType.Scatter; } }
        public bool ShowSplineGraph { get { return _graphType == GraphType.Spline; } }
        public bool ShowStepLineGraph { get { return _graphType == GraphType.StepLine; } }

        /// <summary>
        /// Axes and series are lists of collections for the charts, plus a single pair for the
        /// preview chart below. Replacing a list notifies bindings, but editing one inside does
        /// not.
        /// </summary>
        public List<AxisCollection> GraphAxes { get { return _graphAxes; } private set { SetProperty(ref _graphAxes, value); } }
        public List<SeriesCollection> GraphSeries { get { return _graphSeries; } private set { SetProperty(ref _graphSeries, value); } }

        public AxisCollection PreviewGraphAxes { get { return _previewGraphAxes; } private set { SetProperty(ref _previewGraphAxes, value); } }
        public SeriesCollection PreviewGraphSeries { get { return _previewGraphSeries; } private set { SetProperty(ref _previewGraphSeries, value); } }

        /// <summary>
        /// The harmonic tables have public setters, so code outside this class can replace them and
        /// bindings are notified.
        /// </summary>
        public DataTable HarmonicsU1 { get { return _harmonicsU1; } set { SetProperty(ref _harmonicsU1, value); } }
        public DataTable HarmonicsU2 { get { return _harmonicsU2; } set { SetProperty(ref _harmonicsU2, value); } }
        public DataTable HarmonicsU3 { get { return _harmonicsU3; } set { SetProperty(ref _harmonicsU3, value); } }

        public DataTable InterharmonicsU1 { get { return _interharmonicsU1; } set { SetProperty(ref _interharmonicsU1, value); } }
        public DataTable InterharmonicsU2 { get { return _interharmonicsU2; } set { SetProperty(ref _interharmonicsU2, value); } }
        public DataTable InterharmonicsU3 { get { return _interharmonicsU3; } set { SetProperty(ref _interharmonicsU3, value); } }

        /// <summary>
        /// This property and the ones below are set from the view and are plain field accessors
        /// without notification. Bindings to them will not refresh on change.
        /// </summary>
        public UIElement View { get { return viewElement; } set { viewElement = value; } }

        public Grid Grid { get { return mainGrid; } set { mainGrid = value; } }

        /// <summary>
        /// The three charts are referenced directly. AutoScale depends on the first being present
        /// through its HasPrimaryChart guard.
        /// </summary>
        public XamDataChart Graph1 { get { return chart1; } set { chart1 = value; } }
        public XamDataChart Graph2 { get { return chart2; } set { chart2 = value; } }
        public XamDataChart Graph3 { get { return chart3; } set { chart3 = value; } }

        /// <summary>
        /// There is one general legend panel and one per chart.
        /// </summary>
        public FrameworkElement Legenda { get { return legendPanel; } set { legendPanel = value; } }
        public FrameworkElement Legenda1 { get { return legendPanel1; } set { legendPanel1 = value; } }
        public FrameworkElement Legenda2 { get { return legendPanel2; } set { legendPanel2 = value; } }
        public FrameworkElement Legenda3 { get { return legendPanel3; } set { legendPanel3 = value; } }

        #endregion

        #region "Commands"

        /// <summary>
        /// The command properties have private setters and are assigned once in the constructor.
        /// The view cannot swap them.
        /// </summary>
        public DelegateCommand OkCommand { get { return okCommand; } private set { okCommand = value; } }

        /// <summary>
        /// The '<see cref="GenerateGraphCommand"/>' command.
        /// </summary>
        public DelegateCommand<bool?> GenerateGraphCommand { get { return generateGraphCommand; } private set { generateGraphCommand = value; } }

        #endregion
    }
}
