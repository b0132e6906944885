/*
 * Drives a history screen for recorded channel values in two modes, chosen by ShowList: a table of
 * rows or a chart. The user builds a selection of channels from sources loaded in the background,
 * picks a date range, and can save the selection as a named SelectionGroup through a long-lived
 * database context. LoadHistory runs one stored-procedure query per selected channel. In list mode
 * the rows are merged into HistoryList; in graph mode they are gap-filled, converted to GraphValue
 * lists keyed by Channel, and drawn by GenerateGraph on the UI thread. Changes to the selection,
 * the dates or the graph type set _selectionIsDirty, which decides whether the chart is rebuilt in
 * full or only gets new data. Dialogs, confirmations and toolbars go out as Prism events whose
 * callbacks carry the work on.
 */
using System;
using DraraLix.Common.ExtensionMethods;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Menus;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Prism;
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
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Resources;
using DraraLix.Scada.Interfaces;
using Channel = DraraLix.DataLayer.DataClasses.Channel;
using ColorPicker = Xceed.Wpf.Toolkit.ColorPicker;

namespace DraraLix.Scada.ViewModels
{

    /// <summary>
    /// Several IHistoryViewModel members are implemented explicitly and forward to the inherited
    /// HasErrors, ErrorMessage, IsBusy and RefreshNeeded, so the interface exposes those values
    /// without new state. Every database query, dialog and chart update in the class goes through
    /// the methods below.
    /// </summary>
    public class HistoryViewModel : ValidatingViewModel, IHistoryViewModel
    {        
        /// <summary>
        /// Holds the context that selection groups are loaded from, added to, edited in and removed
        /// from. Save calls SaveChanges on it. Sources and history use separate short-lived
        /// contexts instead, so their entities are not tracked here.
        /// </summary>
        private IDraraLixDbContext _dbContext;

        /// <summary>
        /// Filled once by BuildListToolbar and published to the shell on each OnNavigatedTo in list
        /// mode, and by the graph toolbar builder in graph mode.
        /// </summary>
        private ObservableCollection<XamMenuItem> _listToolbarItems;
        /// <summary>
        /// Built by BuildGraphToolbar. The object is assigned part way through that method, and
        /// later items are appended to the same collection.
        /// </summary>
        private ObservableCollection<XamMenuItem> _graphToolbarItems;

        /// <summary>
        /// Selects table mode when true and chart mode when false. It decides which stored groups
        /// load, which query path LoadHistory takes, and whether new group keys start with SG or
        /// FG.
        /// </summary>
        private bool _showList;
        /// <summary>
        /// Replaced as a whole by each LoadSources run; null until the first background load
        /// finishes.
        /// </summary>
        private List<Source> _sources;
        private Source _source;
        private Channel _channel;

        /// <summary>
        /// Groups offered in the selection combo. LoadSelectionGroups sets it to null and then to a
        /// new collection; CreateNewSelectionGroup and DeleteSelection add to it and remove from
        /// it.
        /// </summary>
        private ObservableCollection<SelectionGroup> _storedSelections;
        /// <summary>
        /// The working list of channels that LoadHistory queries. It may differ from the stored
        /// channels of the current group until the selection is saved.
        /// </summary>
        private ObservableCollection<SelectionGroupChannel> _selectedChannels;
        /// <summary>
        /// The row highlighted in the selected-channel list, used only by DeleteChannel.
        /// </summary>
        private SelectionGroupChannel _selectedChannel;

        /// <summary>
        /// Both dates are passed unchanged to the stored procedure as its third and fourth
        /// parameters, and both are moved forward on every automatic refresh tick.
        /// </summary>
        private DateTime _startDate;
        private DateTime _endDate;

        /// <summary>
        /// Starts as an empty list so a bound grid has rows to enumerate before the first load;
        /// OnNavigatedFrom sets it to null.
        /// </summary>
        private List<RecordedValue> _historyList = new List<RecordedValue>();
        /// <summary>
        /// The last chart data. It is kept so ChangeGraphType can redraw in another style without
        /// querying the database again.
        /// </summary>
        private Dictionary<Channel, List<GraphValue>> _graphList;

        /// <summary>
        /// Created on first read of RefreshListItems; SelectedRefreshListItem indexes into it
        /// directly.
        /// </summary>
        private List<RefreshListItem> _refreshListItems;
        /// <summary>
        /// Null until AutomaticRefreshTimer is first read with a selected refresh item available.
        /// </summary>
        private DispatcherTimer _automaticRefreshTimer;
        private RefreshListItem _selectedRefreshListItem;

        /// <summary>
        /// Line is the style used until the user picks another from the graph-type menu.
        /// </summary>
        private GraphType _graphType = GraphType.Line;
        private StackPanel _legenda;
        private SelectionGroup _selectionGroup;
        /// <summary>
        /// Starts true so the first chart load after construction builds axes, series and legend in
        /// full instead of refreshing series that do not exist yet.
        /// </summary>
        private bool _selectionIsDirty = true;

        private readonly string _convSep1;
        private readonly string _convSep2;

        /// <summary>
        /// True while a LoadHistory run is in progress. CanLoadHistory reads it to disable the load
        /// command.
        /// </summary>
        private bool _loadingHistory;

        #region Constructor

        /// <summary>
        /// The database context and the number separators are fixed here before anything else runs.
        /// The command properties exist only outside design mode, so code that raises their
        /// CanExecuteChanged needs a non-design instance.
        /// </summary>
        public HistoryViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // This first context is discarded when LoadSelectionGroups creates its own.
            _dbContext = new DraraLixDbContext();

            // Only the separator of the user's current culture is compared here; whichever branch
            // runs decides the separator ReplaceFirst swaps when recorded values are parsed for
            // the graph.
            string test = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            // For example, with German or Dutch number formats the separator is "," and a stored
            // "3.75" is turned into "3,75" before parsing; with an English format a stored "3,75"
            // becomes "3.75".
            if (test == ",")
            {
                _convSep1 = ".";
                _convSep2 = ",";
            }
            else
            {
                _convSep1 = ",";
                _convSep2 = ".";
            }

            // Sources load in the background from the constructor onward, so Sources can still be
            // null while the view is first bound.
            LoadSources();
        
            // In design mode no commands are created and no events are subscribed, so the designer
            // never runs database loads through them.
            if (!IsInDesignMode)
            {
                // Enabling depends on SelectedChannels and _loadingHistory, so
                // RaiseCanExecuteChanged is called wherever either changes.
                LoadHistoryCommand = new DelegateCommand(LoadHistory, CanLoadHistory);

                // Export takes no CanExecute and is always enabled; Export and Export_Callback
                // check Grid themselves.
                ExportHistoryCommand = new DelegateCommand(Export);

                SaveSelectionCommand = new DelegateCommand(SaveSelection);

                DeleteSelectionCommand = new DelegateCommand(DeleteSelection);
                SelectedGroupChangedCommand = new DelegateCommand<SelectionGroup>(SelectedGroupChanged);

                // Enabled once at least one source is loaded; LoadSources raises CanExecuteChanged
                // after each load.
                AddChannelsCommand = new DelegateCommand(AddChannels, CanAddChannels);

                // The SelectedChannel setter raises CanExecuteChanged, so the delete button
                // follows the list's highlighted row.
                DeleteChannelCommand = new DelegateCommand(DeleteChannel,
                    () => SelectedChannel != null);

                ClearSelectionCommand = new DelegateCommand(ClearSelection,
                    () => SelectedChannels.Count > 0);

                // The graph-type, screenshot and print commands are enabled only while the main
                // chart holds at least one series. GenerateGraph re-raises them after each
                // successful build or refresh.
                ShowColumnGraphCommand = new DelegateCommand(ColumnGraph, CanShowGraph);

                ShowLineGraphCommand = new DelegateCommand(LineGraph, CanShowGraph);

                ShowScatterGraphCommand = new DelegateCommand(ScatterGraph, CanShowGraph);

                // This lambda checks the same condition as CanShowGraph, written inline.
                ShowSplineGraphCommand = new DelegateCommand(SplineGraph,
                    () => Graph != null && Graph.Series.Count > 0);

                ShowStepLineGraphCommand = new DelegateCommand(StepLineGraph, CanShowGraph);

                // The int parameter is ignored by the condition; only the chart's series count
                // matters.
                AddMarkerCommand = new DelegateCommand<int?>(AddMarker,
                    i => Graph != null && Graph.Series.Count > 0);

                // The menu passes 1 for the high limit and 2 for the low limit; CanAddHighOrLow
                // ignores the value.
                SetLimitCommand = new DelegateCommand<int?>(SetLimit, CanAddHighOrLow);

                // The toolbar item sends 0 as its parameter, which only has to be non-null for
                // AddComment to proceed.
                AddCommentCommand = new DelegateCommand<int?>(AddComment, CanAddCommentOrZoomToRegion);

                AutoScaleCommand = new DelegateCommand(AutoScale,
                    () => Graph != null);

                SaveScreenshotCommand = new DelegateCommand(SaveScreenshot, CanShowGraph);

                PrintScreenshotCommand = new DelegateCommand(PrintScreenshot, CanShowGraph);

                // Ok saves any pending selection-group changes and then navigates away to the main
                // view.
                OkCommand = new DelegateCommand(Ok);

                // Both events reload the full source list, so channel checkmarks read through
                // Channels afterward come from new Channel objects.
                _ag.GetEvent<SourcesChangedEvent>().Subscribe(SourcesChanged);
                _ag.GetEvent<ChannelsChangedEvent>().Subscribe(ChannelsChanged);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// ShowGraph has no field of its own, so its change notification is raised here whenever
        /// ShowList actually changes.
        /// </summary>
        public bool ShowList
        {
            get { return _showList; }
            set
            {
                if (SetProperty(ref _showList, value))
                {
                    OnPropertyChanged(() => ShowGraph);
                }
            }
        }

        /// <summary>
        /// Always the inverse of ShowList, so in OnNavigatedTo exactly one of the two toolbar
        /// branches runs.
        /// </summary>
        public bool ShowGraph
        {
            get { return !_showList; }
        }

        /// <summary>
        /// Read-only because LoadSources writes the field directly and raises the notification
        /// itself.
        /// </summary>
        public List<Source> Sources
        {
            get { return _sources; }
        }

        /// <summary>
        /// Besides binding, this value is handed to GetPrintData and placed on the printed report
        /// data.
        /// </summary>
        public Source Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        public Channel Channel
        {
            get { return _channel; }
            set { SetProperty(ref _channel, value); }
        }

        /// <summary>
        /// Bound lists see a null value first and then the new collection during each
        /// LoadSelectionGroups run.
        /// </summary>
        public ObservableCollection<SelectionGroup> StoredSelections
        {
            get { return _storedSelections; }
            private set { SetProperty(ref _storedSelections, value); }
        }

        /// <summary>
        /// Because SelectedChannels is replaced through its own setter, the load and clear commands
        /// are re-raised even when the "Default" group is chosen.
        /// </summary>
        public SelectionGroup SelectionGroup
        {
            get { return _selectionGroup; }
            set
            {
                // A null group is ignored. When the group changes, the channel list is replaced,
                // and a named group's stored channels are copied in unless it is "Default".
                if (value != null)
                {
                    if (SetProperty(ref _selectionGroup, value))
                    {
                        // A new group means new channels, so the next chart load must rebuild axes
                        // and series instead of refreshing them.
                        _selectionIsDirty = true;

                        // The old collection object is dropped rather than cleared, so anything
                        // still holding it keeps the previous channels.
                        SelectedChannels = new ObservableCollection<SelectionGroupChannel>();

                        if (SelectionGroup.Id != "Default")
                        {
                            // This check runs on the collection that was just replaced, so it is
                            // always empty or null here and the stored channels are always copied.
                            if (_selectedChannels == null || _selectedChannels.Count == 0)
                                SelectedChannels.AddRange(SelectionGroup.SelectedChannels);

                            // These are raised a second time here after the stored channels have
                            // been added.
                            LoadHistoryCommand.RaiseCanExecuteChanged();
                            ClearSelectionCommand.RaiseCanExecuteChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each read builds a new collection from every channel of every loaded source, in source
        /// order. The Channel objects themselves are shared with _sources, so IsSelected flags
        /// persist between reads until LoadSources replaces them.
        /// </summary>
        public ObservableCollection<Channel> Channels
        {
            get
            {
                // Sources load in the background, so the getter waits once for 200 ms in case
                // Source is not set yet, then gives up and returns null.
                if (Sources == null)
                    Thread.Sleep(200);

                // After the one wait, a still-null Sources makes the property return null, so
                // callers that enumerate Channels need the sources to be loaded.
                if (Sources == null)
                    return null;

                var channels = new ObservableCollection<Channel>(Sources.SelectMany(s => s.Channels));

                // A channel counts as selected when an entry has the same SourceId and ChannelId.
                // For example, an entry with SourceId 2 and ChannelId 7 checks only that channel
                // of source 2.
                if (SelectedChannels != null)
                {
                    if (SelectedChannels.Count > 0)
                    {
                        // Checkmarks are set on the Channel objects held by Source; with no
                        // selected channels, earlier checkmarks are kept as they were.
                        foreach (var channel in channels)
                        {
                            SelectionGroupChannel selectedChannel = SelectedChannels.FirstOrDefault(
                                sc => sc.SourceId == channel.SourceId && sc.ChannelId == channel.Id);

                            if (selectedChannel != null)
                                channel.IsSelected = true;
                            else
                                channel.IsSelected = false;
                        }
                    }
                }

                return channels;
            }
        }

        /// <summary>
        /// Changing the highlighted row re-evaluates whether DeleteChannel is available.
        /// </summary>
        public SelectionGroupChannel SelectedChannel
        { 
            get { return _selectedChannel; }
            set
            {
                if (SetProperty(ref _selectedChannel, value))
                {                    
                    DeleteChannelCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// The getter creates an empty collection on first read, so it does not return null. The
        /// setter re-raises the load and clear commands only when the collection reference changes;
        /// Add, Remove and Clear on the existing collection do not pass through it.
        /// </summary>
        public ObservableCollection<SelectionGroupChannel> SelectedChannels
        {
            get { return _selectedChannels ?? (_selectedChannels = new ObservableCollection<SelectionGroupChannel>()); }
            set
            {
                if (SetProperty(ref _selectedChannels, value))
                {
                    LoadHistoryCommand.RaiseCanExecuteChanged();
                    ClearSelectionCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Marking the selection dirty forces a full chart rebuild on the next load. The refresh
        /// timer clears the flag again after moving both dates.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (SetProperty(ref _startDate, value))
                {
                    _selectionIsDirty = true;
                }
            }
        }

        /// <summary>
        /// Same rule as StartDate: a changed end date makes the next chart load rebuild.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (SetProperty(ref _endDate, value))
                {                    
                    _selectionIsDirty = true;
                }
            }
        }

        /// <summary>
        /// Assigned once per list-mode load with the sorted rows, replacing the whole list so the
        /// grid rebinds.
        /// </summary>
        public List<RecordedValue> HistoryList
        {
            get { return _historyList; }
            set { SetProperty(ref _historyList, value); }
        }

        /// <summary>
        /// The list is filled on first read, which SelectedRefreshListItem relies on.
        /// </summary>
        public IEnumerable<RefreshListItem> RefreshListItems
        {
            get
            {
                if (_refreshListItems == null)
                    FillRefreshListItems();

                return _refreshListItems;
            }
        }

        /// <summary>
        /// The timer is created lazily on first read and only after the refresh list and a selected
        /// item exist. Its interval is a whole number of seconds taken from the selected item.
        /// </summary>
        public DispatcherTimer AutomaticRefreshTimer
        {
            get
            {
                if (_automaticRefreshTimer == null)
                {
                    if (RefreshListItems != null && SelectedRefreshListItem != null)
                    {
                        // The Tick handler is attached once when the timer is created; creating it
                        // does not start it.
                        _automaticRefreshTimer = new DispatcherTimer();
                        _automaticRefreshTimer.Tick += _automaticRefreshTimer_Tick;
                        // The TimeSpan arguments are days, hours, minutes and seconds, so a Value
                        // of 300 gives a five-minute interval.
                        _automaticRefreshTimer.Interval = new TimeSpan(0, 0, 0, SelectedRefreshListItem.Value);
                    }
                }

                return _automaticRefreshTimer;
            }
            // Assigning a different timer here does not attach the Tick handler to it.
            set { SetProperty(ref _automaticRefreshTimer, value); }
        }

        /// <summary>
        /// A selected item is always available once the list exists, because the getter falls back
        /// to the 10-second entry.
        /// </summary>
        public RefreshListItem SelectedRefreshListItem
        {
            // The default is the third entry of the refresh list, which has a 10-second interval.
            // This getter reads _refreshListItems directly, so RefreshListItems must have been
            // read first or the indexer throws.
            get { return _selectedRefreshListItem ?? (_selectedRefreshListItem = _refreshListItems[2]); }
            set
            {
                if (!SetProperty(ref _selectedRefreshListItem, value))
                    return;

                if (_automaticRefreshTimer == null)
                    return;

                // The running timer is re-timed only if it already exists; otherwise the new
                // interval is used when the timer is first created.
                AutomaticRefreshTimer.Interval = new TimeSpan(0, 0, 0, _selectedRefreshListItem.Value);
            }
        }

        /// <summary>
        /// Only ChangeGraphType writes the value; the Show*Graph flags below are derived from the
        /// same field.
        /// </summary>
        public GraphType GraphType
        {
            get { return _graphType; }
            private set { SetProperty(ref _graphType, value); }
        }

        /// <summary>
        /// Each of these flags is true for exactly one GraphType value, so at most one is true at a
        /// time.
        /// </summary>
        public bool ShowColumnGraph
        {
            get { return _graphType == GraphType.Column; }
        }

        public bool ShowLineGraph
        {
            get { return _graphType == GraphType.Line; }
        }

        public bool ShowScatterGraph
        {
            get { return _graphType == GraphType.Scatter; }
        }

        public bool ShowSplineGraph
        {
            get { return _graphType == GraphType.Spline; }
        }

        public bool ShowStepLineGraph
        {
            get { return _graphType == GraphType.StepLine; }
        }

        /// <summary>
        /// View is rendered for screenshots, Grid is copied for Excel export, and Graph with
        /// PreviewGraph receive the axes and series. None of them is assigned in this class.
        /// </summary>
        public UIElement View { get; set; }
        public XamGrid Grid { get; set; }
        /// <summary>
        /// Series in both charts are found by name: "co" plus the series name for data, "ov1" and
        /// "ov2" for limit lines.
        /// </summary>
        public XamDataChart Graph { get; set; }
        public XamDataChart PreviewGraph { get; set; }

        /// <summary>
        /// The panel that BuildUpGraph fills with one legend entry per series. OnNavigatedTo clears
        /// it without a null check.
        /// </summary>
        public StackPanel Legenda
        {
            get { return _legenda; }
            set { SetProperty(ref _legenda, value); }
        }

        /// <summary>
        /// Code in this class writes _selectionIsDirty directly, so those writes raise no change
        /// notification through this property.
        /// </summary>
        public bool SelectionIsDirty
        {
            get { return _selectionIsDirty; }
            set { SetProperty(ref _selectionIsDirty, value); }
        }

        #region Commands

        /// <summary>
        /// Created in the constructor outside design mode and null otherwise.
        /// </summary>
        public DelegateCommand LoadHistoryCommand { get; private set; }
        public DelegateCommand ExportHistoryCommand { get; private set; }

        public DelegateCommand SaveSelectionCommand { get; private set; }
        public DelegateCommand DeleteSelectionCommand { get; private set; }
        public DelegateCommand<SelectionGroup> SelectedGroupChangedCommand { get; private set; }

        public DelegateCommand AddChannelsCommand { get; private set; }
        public DelegateCommand DeleteChannelCommand { get; private set; }

        public DelegateCommand ClearSelectionCommand { get; private set; }

        /// <summary>
        /// One command per GraphType; each calls ChangeGraphType with its own value.
        /// </summary>
        public DelegateCommand ShowColumnGraphCommand { get; private set; }
        public DelegateCommand ShowLineGraphCommand { get; private set; }
        public DelegateCommand ShowScatterGraphCommand { get; private set; }
        public DelegateCommand ShowSplineGraphCommand { get; private set; }
        public DelegateCommand ShowStepLineGraphCommand { get; private set; }

        /// <summary>
        /// These take the integer CommandParameter set on the toolbar items.
        /// </summary>
        public DelegateCommand<int?> AddMarkerCommand { get; private set; }
        public DelegateCommand<int?> SetLimitCommand { get; private set; }
        public DelegateCommand<int?> AddCommentCommand { get; private set; }

        public DelegateCommand AutoScaleCommand { get; private set; }

        public DelegateCommand SaveScreenshotCommand { get; private set; }
        public DelegateCommand PrintScreenshotCommand { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The list toolbar holds export, save selection and delete selection. Each item gets this
        /// view model as DataContext, and the commands already exist because the constructor runs
        /// first.
        /// </summary>
        private void BuildListToolbar()
        {
            // Toolbars are built once; later navigations republish the same item collections.
            if (_listToolbarItems != null)
            {
                if (_listToolbarItems.Count > 0)
                    return;
            }

            // Images come from pack URIs inside the DraraLix.Scada assembly, so those resources
            // must be part of that assembly.
            _listToolbarItems = new ObservableCollection<XamMenuItem>();

            // export
            XamMenuItem item = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/Excel_32.png", UriKind.Absolute)) },
                Header = Resource.mainToolbarExportToExcel,
                Tag = "ToolbarItem",
                Command = ExportHistoryCommand,
                CommandParameter = null
            };

            _listToolbarItems.Add(item);

            // save selection
            item = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/Save_32.png", UriKind.Absolute)) },
                Header = Resource.lbSaveSelection,
                Tag = "ToolbarItem",
                Command = SaveSelectionCommand,
                CommandParameter = null
            };

            _listToolbarItems.Add(item);

            // delete selection
            item = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/Delete_32.png", UriKind.Absolute)) },
                Header = Resource.lbDeleteSelection,
                Tag = "ToolbarItem",
                Command = DeleteSelectionCommand,
                CommandParameter = null
            };

            _listToolbarItems.Add(item);
        }

        /// <summary>
        /// Builds the chart toolbar once, in this order: graph-type submenu, limits submenu, add
        /// comment, auto scale, save screenshot, print, save selection and delete selection.
        /// </summary>
        private void BuildGraphToolbar()
        {
            if (_graphToolbarItems != null)
            {
                if (_graphToolbarItems.Count > 0)
                    return;
            }

            // The two submenu builders run first so those items sit at the start of the toolbar.
            ObservableCollection<XamMenuItem> items = new ObservableCollection<XamMenuItem>
            {
                BuildGraphTypeItem(),
                BuildLimitsItem()
            };

            // CommandParameter 0 only has to be non-null, because AddComment returns early when
            // its argument has no value.
            XamMenuItem addComment = new XamMenuItem
            {
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/document_comment_below.png", UriKind.Absolute))
                },
                Header = Resource.addCommentLabel,
                Command = AddCommentCommand,
                CommandParameter = 0,
                Tag = "ToolbarItem"
            };

            items.Add(addComment);

            // This item resets the chart zoom through AutoScaleCommand.
            XamMenuItem codexAxis = new XamMenuItem
            {
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_zoom_extent.png", UriKind.Absolute))
                },
                Header = Resource.GraphAxisLabel,
                Command = AutoScaleCommand,
                Tag = "ToolbarItem"
            };

            items.Add(codexAxis);

            // The field is assigned before the rest of the items are added, so every later Add
            // goes into the published collection.
            _graphToolbarItems = items;

            // A binding with ElementName and no Path resolves to the named element itself. This
            // one Binding object is shared by both screenshot items.
            Binding graphBinding = new Binding();
            graphBinding.ElementName = "HistoryView";

            // The screenshot is saved by SaveScreenshot_Callback from View, not from the bound
            // parameter.
            XamMenuItem saveScreenshot = new XamMenuItem
            {
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/picture_save.png", UriKind.Absolute))
                },
                Header = Resource.saveScreenshotLabel,
                Command = SaveScreenshotCommand,
                Tag = "ToolbarItem"
            };
            // Both screenshot items bind their parameter to the element named "HistoryView".
            BindingOperations.SetBinding(saveScreenshot, XamMenuItem.CommandParameterProperty, graphBinding);

            _graphToolbarItems.Add(saveScreenshot);

            XamMenuItem printScreenshot = new XamMenuItem
            {
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/printer.png", UriKind.Absolute))
                },
                Header = Resource.printScreenshotLabel,
                Command = PrintScreenshotCommand,
                Tag = "ToolbarItem"
            };
            BindingOperations.SetBinding(printScreenshot, XamMenuItem.CommandParameterProperty, graphBinding);

            _graphToolbarItems.Add(printScreenshot);

            // These two repeat the list toolbar's save and delete items, so selection groups can
            // be managed in chart mode too.
            XamMenuItem saveSelection = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/Save_32.png", UriKind.Absolute)) },
                Header = Resource.lbSaveSelection,
                Tag = "ToolbarItem",
                Command = SaveSelectionCommand,
                CommandParameter = null
            };

            _graphToolbarItems.Add(saveSelection);

            XamMenuItem deleteSelection = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/Delete_32.png", UriKind.Absolute)) },
                Header = Resource.lbDeleteSelection,
                Tag = "ToolbarItem",
                Command = DeleteSelectionCommand,
                CommandParameter = null
            };

            _graphToolbarItems.Add(deleteSelection);
        }

        /// <summary>
        /// The two sub-items pass 1 and 2, which SetLimit uses both as the overlay name suffix
        /// (ov1, ov2) and to pick the default colour.
        /// </summary>
        private XamMenuItem BuildLimitsItem()
        {
            XamMenuItem result;

            XamMenuItem subItem;

            result = new XamMenuItem
            {
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/tachometer_2.png", UriKind.Absolute))
                },
                Header = Resource.setLimitsLabel,
                SubmenuPreferredLocation = MenuItemPosition.Right,
                Tag = "ToolbarItem"
            };

            // A high limit with no existing line is offered in red, and the low limit in yellow.
            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/tachometer_2.png", UriKind.Absolute))
                },
                Header = Resource.setHighLimitLabel,
                Command = SetLimitCommand,
                CommandParameter = 1
            };

            result.Items.Add(subItem);

            // Parameter 2 targets the overlay named "ov2".
            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/tachometer_alt_1.png", UriKind.Absolute))
                },
                Header = Resource.setLowLimitLabel,
                Command = SetLimitCommand,
                CommandParameter = 2
            };

            result.Items.Add(subItem);

            return result;
        }

        /// <summary>
        /// One sub-item per GraphType value; they all bind to this view model so their commands'
        /// CanExecute follows the chart's series count.
        /// </summary>
        private XamMenuItem BuildGraphTypeItem()
        {
            XamMenuItem item;
            XamMenuItem subItem;

            // The parent item has no command and only opens the submenu to the right.
            item = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/column_chart_3.png", UriKind.Absolute))
                },
                Header = Resource.GraphTypesLabel,
                SubmenuPreferredLocation = MenuItemPosition.Right,
                Tag = "ToolbarItem"
            };

            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_line_2.png", UriKind.Absolute))
                },
                Header = Resource.LineGraphLabel,
                Command = ShowLineGraphCommand
            };
            item.Items.Add(subItem);

            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_bar.png", UriKind.Absolute))
                },
                Header = Resource.ColumnGraphLabel,
                Command = ShowColumnGraphCommand
            };
            item.Items.Add(subItem);

            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_scatter.png", UriKind.Absolute))
                },
                Header = Resource.ScatterGraphLabel,
                Command = ShowScatterGraphCommand
            };
            item.Items.Add(subItem);

            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_bar.png", UriKind.Absolute))
                },
                Header = Resource.SplineGraphLabel,
                Command = ShowSplineGraphCommand
            };
            item.Items.Add(subItem);

            subItem = new XamMenuItem
            {
                DataContext = this,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Scada;component/Images/Icons/16x16/chart_line_step.png", UriKind.Absolute))
                },
                Header = Resource.StepLineGraphLabel,
                Command = ShowStepLineGraphCommand
            };
            item.Items.Add(subItem);

            return item;
        }

        /// <summary>
        /// The message content is not read; any change to the sources reloads them all.
        /// </summary>
        private void SourcesChanged(SourcesChangedMessage message)
        {
            LoadSources();
        }

        /// <summary>
        /// Channel changes also reload every source with its channels, since channels are loaded
        /// only as part of their sources.
        /// </summary>
        private void ChannelsChanged(ChannelsChangedMessage message)
        {
            LoadSources();
        }

        /// <summary>
        /// The command body is empty; switching groups takes effect through the SelectionGroup
        /// setter.
        /// </summary>
        private void SelectedGroupChanged(SelectionGroup obj)
        {
        }

        /// <summary>
        /// Runs in the background and replaces both the shared context and StoredSelections.
        /// Pending unsaved changes in the previous context are dropped with it.
        /// </summary>
        private void LoadSelectionGroups()
        {
            RunInBackground(() =>
            {
                try
                {
                    // Clearing first makes bound lists show nothing while the query runs.
                    StoredSelections = null;

                    // A fresh context replaces the shared one each time, so later saves and
                    // lookups use entities loaded here.
                    _dbContext = null;
                    _dbContext = new DraraLixDbContext();

                    // The Where and Include query runs when the ObservableCollection constructor
                    // enumerates it, so each group arrives with its stored channels.
                    if (ShowList)
                    {
                        // List history shows ScadaList groups, graph history shows ScadaGraph
                        // groups; groups of type None appear in both.
                        StoredSelections = new ObservableCollection<SelectionGroup>(_dbContext.SelectionGroups
                            .Where(s => s.TypeValue == (int)SelectionGroupType.ScadaList || s.TypeValue == (int)SelectionGroupType.None)
                            .Include(s => s.SelectedChannels));
                    }
                    else
                    {
                        StoredSelections = new ObservableCollection<SelectionGroup>(_dbContext.SelectionGroups
                            .Where(s => s.TypeValue == (int)SelectionGroupType.ScadaGraph || s.TypeValue == (int)SelectionGroupType.None)
                            .Include(s => s.SelectedChannels));
                    }

                    // After loading, the group described as "Default" is selected; if none exists,
                    // the setter ignores the null and keeps the previous group.
                    SelectionGroup = StoredSelections.FirstOrDefault(s => s.Description == "Default");
                }
                catch (Exception ex)
                {
                    _ag.ShowException(Resource.msgExLoadingData, ex);
                }
            });
        }

        /// <summary>
        /// Uses its own context disposed right after loading. Include fetches the channels in the
        /// same query, so Source.Channels is usable after disposal.
        /// </summary>
        private void LoadSources()
        {
            RunInBackground(() =>
            {
                try
                {
                    // A fresh short-lived context each time means no entity from here is tracked
                    // by _dbContext.
                    using (var db = new DraraLixDbContext())
                    {
                        // The field is written directly, so the property notification below is
                        // raised by hand.
                        _sources = db.Sources.Include(s => s.Channels).ToList();
                    }

                    // After Sources changes, AddChannels can become available; the command is
                    // re-evaluated here.
                    OnPropertyChanged(() => Sources);
                    AddChannelsCommand.RaiseCanExecuteChanged();
                }
                catch (Exception ex)
                {
                    _ag.ShowException(Resource.msgExLoadingData, ex);
                }
            });
        }

        /// <summary>
        /// Runs the whole load on a background thread. Each selected channel is queried with the
        /// same date range, and the result goes to HistoryList in list mode or through _graphList
        /// to the chart in graph mode. Any exception stops the whole load and is reported once.
        /// </summary>
        private void LoadHistory()
        {
            RunInBackground(() =>
            {
                try
                {
                    // IsBusy is set from the background thread, before the query starts.
                    IsBusy = true;
                    _loadingHistory = true;

                    // CanExecute is raised through the dispatcher so the load button is disabled
                    // while the query runs and the same load cannot start twice.
                    Application.Current.Dispatcher.Invoke(() => LoadHistoryCommand.RaiseCanExecuteChanged());

                    // Each load gets its own context, so channel entities used as dictionary keys
                    // belong only to this load.
                    using (var db = new DraraLixDbContext())
                    {
                        var history = new List<RecordedValue>();
                        // The dictionary is rebuilt on every load and keyed by the Channel entity
                        // from this short-lived context. A channel that cannot be found, or whose
                        // query returns no rows, gets no series.
                        _graphList = new Dictionary<Channel, List<GraphValue>>();

                        // SelectedChannels is enumerated on this background thread while the load
                        // runs.
                        foreach (var selectedChannel in SelectedChannels)
                        {
                            // List mode passes the stored SourceId and ChannelId straight to the
                            // procedure, with no channel lookup.
                            if (ShowList)
                            {
                                history.AddRange(db.Database.SqlQuery<RecordedValue>("EXEC dbo.SelectHistory @p0, @p1, @p2, @p3",
                                    selectedChannel.SourceId, selectedChannel.ChannelId, StartDate, EndDate).ToList());
                            }
                            else
                            {
                                // Graph mode needs the channel entity for its Interval, DataType,
                                // IsScaled, OutputColor and Source; a selected entry with no
                                // matching channel is skipped without an error.
                                var channel = db.Channels.FirstOrDefault(c => c.SourceId == selectedChannel.SourceId
                                    && c.Id == selectedChannel.ChannelId);

                                if (channel != null)
                                {
                                    // The gap check below compares each row with the one before it
                                    // in the order the procedure returns them, so it depends on
                                    // that order being by time.
                                    var result2 = db.Database.SqlQuery<RecordedValue>("EXEC dbo.SelectHistory @p0, @p1, @p2, @p3", 
                                        channel.SourceId, channel.Id, StartDate, EndDate).ToList();

                                    // result3 holds the returned rows plus any filler rows, in the
                                    // same order.
                                    var result3 = new List<RecordedValue>();

                                    // The previous row, null for the first one, so no gap is
                                    // checked before the first sample.
                                    RecordedValue temp = null;

                                    // Each row is compared only with its direct predecessor; a
                                    // later row with an earlier time gives a negative span and
                                    // adds no filler.
                                    foreach (var r in result2)
                                    {
                                        if (temp != null)
                                        {
                                            // Interval is compared in milliseconds against the
                                            // span's TotalMilliseconds.
                                            TimeSpan ts = r.Timestamp - temp.Timestamp;

                                            // A gap longer than three scan intervals between two
                                            // stored samples counts as missing data. With a
                                            // ScanInterval of 1000 ms, samples at 10:00:00 and
                                            // 10:00:05 are 5000 ms apart, more than 3000, so a
                                            // filler row is inserted at 10:00:01.
                                            if (ts.TotalMilliseconds > channel.Interval * 3)
                                            {
                                                // The filler row has empty Value and ScaledValue, so
                                                // the conversion below turns it into a null point
                                                // and the chart shows a break instead of joining
                                                // across the gap.
                                                result3.Add(new RecordedValue
                                                {
                                                    Timestamp = temp.Timestamp.AddMilliseconds(channel.Interval),
                                                    Quality = temp.Quality,
                                                    Message = temp.Message,
                                                    TimeStamp = temp.TimeStamp,
                                                    Value = "",
                                                    ScaledValue = "",
                                                    Event = temp.Event,
                                                    MessageString = temp.MessageString
                                                });
                                            }
                                        }

                                        // A gap of any length gets exactly one filler row. With a
                                        // 1000 ms interval, samples at 10:00:00 and 10:05:00
                                        // produce one filler at 10:00:01 and then the 10:05:00
                                        // row.
                                        result3.Add(r);

                                        // The real row, not the filler, becomes the reference for
                                        // the next comparison.
                                        temp = r;
                                    }

                                    // Text and date-time types are not parsed as numbers.
                                    // Each of their samples is plotted at 0, and filler rows
                                    // become 0 as well, so no break appears for those channels.
                                    if (channel.DataType != ModbusDataTypes.Char
                                        && channel.DataType != ModbusDataTypes.DateTime)
                                    {
                                        // Scaled channels plot ScaledValue and unscaled channels
                                        // plot the raw Value. Only empty strings become null; any
                                        // other text that will not convert throws and aborts the
                                        // whole load in the catch below.
                                        if (channel.IsScaled)
                                        {
                                            // Within one context, a channel selected twice
                                            // resolves to the same tracked entity, so its
                                            // dictionary entry is overwritten instead of
                                            // duplicated.
                                            _graphList[channel] = result3.Select(p => new GraphValue
                                            {
                                                Timestamp = p.Timestamp,
                                                Value = string.IsNullOrEmpty(p.ScaledValue) ? null : (double?)Convert.ToDouble(p.ScaledValue.ReplaceFirst(_convSep1, _convSep2)),
                                                Comment = p.TimeStamp
                                            }).ToList();
                                        }
                                        else
                                        {
                                            // The raw Value goes through the same separator swap.
                                            // With a dot culture, "7,25" becomes "7.25" and parses
                                            // as 7.25.
                                            _graphList[channel] = result3.Select(p => new GraphValue
                                            {
                                                Timestamp = p.Timestamp,
                                                Value = string.IsNullOrEmpty(p.Value) ? null : (double?)Convert.ToDouble(p.Value.ReplaceFirst(_convSep1, _convSep2)),
                                                Comment = p.TimeStamp
                                            }).ToList();
                                        }
                                    }
                                    else
                                    {
                                        // Every point gets Value 0 while keeping its timestamp, so
                                        // these channels show when samples exist but not their
                                        // content.
                                        _graphList[channel] = result3.Select(p => new GraphValue
                                        {
                                            Timestamp = p.Timestamp,
                                            Value = 0,
                                            Comment = p.TimeStamp
                                        }).ToList();
                                    }
                                }
                            }
                        }

                        // This branch ends list loading; _graphList stays empty in list mode, so
                        // ChangeGraphType has nothing to redraw.
                        if (ShowList)
                        {
                            // Rows from every selected channel are merged into one list, then
                            // ordered by time, then by Event, then by MessageString, so the table
                            // interleaves channels chronologically.
                            HistoryList = history.OrderBy(r => r.Timestamp).ThenBy(r => r.Event).ThenBy(r => r.MessageString).ToList();
                            // In list mode the flag is cleared here; in graph mode GenerateGraph
                            // clears it in its finally block.
                            _selectionIsDirty = false;
                        }
                        else
                        {
                            // GenerateGraph touches chart controls, so it has to run on the UI
                            // thread; this loader runs in the background.
                            Application.Current.Dispatcher.Invoke(() => GenerateGraph(_graphList));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The message reports the first failure; no partial result is assigned,
                    // because HistoryList and the chart are only updated after every channel has
                    // loaded.
                    _ag.ShowException(Resource.msgExGettingData, ex);                    
                }
                finally
                {
                    // The finally block always clears the busy flags, even after an error, so
                    // loading is possible again. The final RaiseCanExecuteChanged is called
                    // straight from the background thread.
                    IsBusy = false;
                    // Resetting the flag re-enables CanLoadHistory; the raise on the next line
                    // makes the button pick that up.
                    _loadingHistory = false;

                    LoadHistoryCommand.RaiseCanExecuteChanged();

                    // The trace line is written whether the load succeeded or failed.
                    Trace.WriteLine("History loaded");
                }
            });
        }

        /// <summary>
        /// Seven choices from 1 to 600 seconds. Their order matters because SelectedRefreshListItem
        /// defaults to index 2, the 10-second entry.
        /// </summary>
        private void FillRefreshListItems()
        {
            _refreshListItems = new List<RefreshListItem>
            {
                new RefreshListItem { Text = Resource.RefreshInterval1, Value = 1 },
                new RefreshListItem { Text = Resource.RefreshInterval5, Value = 5 },
                new RefreshListItem { Text = Resource.RefreshInterval10, Value = 10 },
                new RefreshListItem { Text = Resource.RefreshInterval30, Value = 30 },
                new RefreshListItem { Text = Resource.RefreshInterval60, Value = 60 },
                new RefreshListItem { Text = Resource.RefreshInterval300, Value = 300 },
                new RefreshListItem { Text = Resource.RefreshInterval600, Value = 600 }
            };
        }

        /// <summary>
        /// Every tick moves both ends of the window forward by the refresh interval, so the span
        /// stays the same width. With a 10-second interval, 10:00–11:00 becomes 10:00:10–11:00:10.
        /// </summary>
        private void _automaticRefreshTimer_Tick(object sender, EventArgs e)
        {
            // Tick runs on the dispatcher thread, so the date setters and their notifications run
            // there; the setters mark the selection dirty.
            StartDate = StartDate.AddSeconds(SelectedRefreshListItem.Value);
            EndDate = EndDate.AddSeconds(SelectedRefreshListItem.Value);

            // The dirty flag is cleared after the date setters have set it, so a timed refresh
            // only swaps data into the existing series and does not rebuild axes, legend, limit
            // lines or comments.
            _selectionIsDirty = false;

            // The tick calls LoadHistory directly rather than through LoadHistoryCommand.
            LoadHistory();
        }

        /// <summary>
        /// Export only requests a file name; the workbook is written in Export_Callback once the
        /// dialog handler returns a path.
        /// </summary>
        private void Export()
        {          
            // Without a grid, the row-count check is skipped and the dialog is still shown; the
            // callback then returns without writing.
            if (Grid != null)
            {
                // Rows are written from index 1 onward because row 0 holds the headers. More than
                // 65536 grid rows are refused before the save dialog is shown.
                if (Grid.Rows.Count > 65536)
                {
                    _ag.ShowMessage(Resource.lbHistory, string.Format("Too many rows to export: {0}", Grid.Rows.Count));

                    return;
                }
            }

            // The save dialog is shown by whatever handles this event; this view model only
            // supplies the callback and the dialog settings.
            ShowSaveFileDialogEvent saveFileDialogEvent = _ag.GetEvent<ShowSaveFileDialogEvent>();

            // Export_Callback receives the chosen path as a string.
            SaveFileMessage sendfmsg = new SaveFileMessage(Export_Callback);

            sendfmsg.Title = "Export to Excel";
            sendfmsg.DefaultExtension = ".xls";
            sendfmsg.Filter = "Excel files (*.xls)|*.xls";

            // The title and filter strings are fixed and not taken from resources.
            saveFileDialogEvent.Publish(sendfmsg);            
        }

        /// <summary>
        /// Copies the grid cell by cell into a single worksheet. Header text comes from the grid
        /// column's HeaderText when the column is a Column; other column types leave the header
        /// cell empty.
        /// </summary>
        private void Export_Callback(string filename)
        {
            // The callback can run after the grid is gone, so it checks again.
            if (Grid == null)
            {
                return;
            }

            try
            {
                // A new workbook is built on each export; nothing is appended to an existing file.
                Workbook workbook = new Workbook();
                Worksheet sheet1 = workbook.Worksheets.Add(Resource.msgSheet1Name);

                foreach (Row row in Grid.Rows)
                {
                    // Each grid row lands one row lower in the sheet: grid row 0 goes to sheet row
                    // 1 and grid row 5 to sheet row 6.
                    WorksheetRow sheetrow = sheet1.Rows[row.Index + 1];

                    for (int i = 0; i < Grid.Columns.Count; i++)
                    {
                        // Values are copied as the objects the grid cells hold, one sheet column
                        // per grid column in column order.
                        sheetrow.Cells[i].Value = row.Cells[i].Value;

                        // Headers are written while the first grid row is being copied, so an
                        // empty grid exports with no header row.
                        if (row.Index == 0)
                        {
                            // The header cell for column i is filled the first time column i is
                            // visited, during grid row 0.
                            WorksheetCell cell = sheet1.Rows[0].Cells[i];

                            Column col = Grid.Columns[i] as Column;

                            // With FillPatternStyle.None, the two colours do not show as a
                            // pattern.
                            CellFillPattern pattern = new CellFillPattern(new WorkbookColorInfo(WorkbookThemeColorType.Light1),
                                new WorkbookColorInfo(WorkbookThemeColorType.Light2), FillPatternStyle.None);

                            cell.CellFormat.Fill = pattern;

                            // Columns that are not a Column keep the header cell empty.
                            if (col != null)
                            {
                                cell.Value = col.HeaderText;
                            }
                        }
                    }
                }

                // The fixed widths and formats assume the grid has eight columns.
                sheet1.Columns[0].SetWidth(150, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[1].SetWidth(75, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[2].SetWidth(150, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[3].SetWidth(75, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[4].SetWidth(150, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[5].SetWidth(75, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[6].SetWidth(150, WorksheetColumnWidthUnit.Pixel);
                sheet1.Columns[7].SetWidth(150, WorksheetColumnWidthUnit.Pixel);

                sheet1.Columns[0].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[1].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[2].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[3].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[4].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[5].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[6].CellFormat.Alignment = HorizontalCellAlignment.Left;
                sheet1.Columns[7].CellFormat.Alignment = HorizontalCellAlignment.Left;

                sheet1.Rows[0].Cells[0].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[1].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[2].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[3].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[4].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[5].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[6].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
                sheet1.Rows[0].Cells[7].CellFormat.Font.Bold = ExcelDefaultableBoolean.True;

                // FileMode.Create replaces any existing file with the same name.
                Stream f = new FileStream(filename, FileMode.Create);

                workbook.Save(f);

                f.Close();
            }
            catch (Exception ex)
            {
                // Any failure while building or writing the workbook is shown once, with a fixed
                // title.
                _ag.ShowException("Export to Excel", ex);
            }
        }

        /// <summary>
        /// Opens the channel-selection dialog through an event. The callback gets only a bool, and
        /// the chosen channels are read back from the IsSelected flags on the shared Channel
        /// objects.
        /// </summary>
        private void AddChannels()
        {
            try
            {
                // Publishing the event is wrapped because the subscriber may throw synchronously
                // while showing the dialog.
                _ag.GetEvent<ShowChannelSelectionEvent>().Publish(new ShowChannelSelectionMessage(AddChannels_Callback));
            }
            catch (Exception ex)
            {
                _ag.ShowException(Resource.lbSelectChannels, ex);
            }
        }

        /// <summary>
        /// A false result leaves the current selection untouched.
        /// </summary>
        private void AddChannels_Callback(bool result)
        {
            if (result)
            {
                // Assigning a new collection through the setter drops every earlier entry,
                // including ones from the stored group.
                SelectedChannels = new ObservableCollection<SelectionGroupChannel>();
                
                // The selection is rebuilt from every checked channel of the current Source. Each
                // entry is tagged with the current group's key, so SelectionGroup must not be null
                // here.
                foreach (var channel in Channels.Where(c => c.IsSelected))
                {
                    // Source and Channel navigation objects are copied from the loaded source
                    // list, so the entries can be shown without another query.
                    SelectedChannels.Add(new SelectionGroupChannel
                    {
                        SelectionGroupId = SelectionGroup.Id,
                        SourceId = channel.SourceId,
                        ChannelId = channel.Id,
                        Source = channel.Source,
                        Channel = channel
                    });

                    _selectionIsDirty = true;
                }

                // These raises run even when no channel was checked, so an emptied selection
                // disables loading and clearing.
                LoadHistoryCommand.RaiseCanExecuteChanged();
                ClearSelectionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Removes the highlighted entry from the working list only; the stored group keeps it
        /// until the selection is saved again.
        /// </summary>
        private void DeleteChannel()
        {            
            // Remove returns false and changes nothing when SelectedChannel is null or no longer
            // in the list.
            SelectedChannels.Remove(SelectedChannel);

            _selectionIsDirty = true;
        }

        /// <summary>
        /// Here the "Default" group is found by Id, while LoadSelectionGroups and DeleteSelection
        /// look it up by Description.
        /// </summary>
        private void ClearSelection()
        {
            // Clearing switches back to the "Default" group before removing channels and
            // checkmarks.
            if (SelectionGroup.Id != "Default")
            {
                SelectionGroup = StoredSelections.FirstOrDefault(g => g.Id == "Default");
            }

            // SelectedChannels is never null through its getter, so this check always passes.
            if (SelectedChannels != null)
                SelectedChannels.Clear();

            foreach (var channel in Channels.Where(c => c.IsSelected))
            {
                channel.IsSelected = false;

                _selectionIsDirty = true;
            }
        }

        /// <summary>
        /// Asks for a name through an input box event and continues in SaveSelection_Callback with
        /// the text entered. SelectionGroup must be set before this runs.
        /// </summary>
        private void SaveSelection()
        {
            ShowInputBoxEvent showInputBox = _ag.GetEvent<ShowInputBoxEvent>();

            ShowInputBoxMessage message = new ShowInputBoxMessage(SaveSelection_Callback);

            message.Title = Resource.SelectionName;
            message.Message = Resource.SaveSelection;
            // The "Default" group's name is not offered as the default text, so saving starts with
            // an empty field.
            message.DefaultText = SelectionGroup.Description != "Default" ? SelectionGroup.Description : "";

            // The callback decides between updating the current group, overwriting another group,
            // or creating a new one.
            showInputBox.Publish(message);
        }

        /// <summary>
        /// An empty name or "Default" is ignored. Re-entering the current group's description
        /// overwrites that group, and typing the name of another group asks before overwriting it.
        /// </summary>
        private void SaveSelection_Callback(string userInput)
        {
            if (string.IsNullOrEmpty(userInput) || userInput == "Default")
                return;

            // For example, saving again under the current group's own description rewrites that
            // group without asking.
            if (SelectionGroup.Description == userInput)
            {
                UpdateExistingSelectionGroup();
                return;
            }

            // Only groups loaded for the current mode, plus those of type None, are checked for a
            // name clash.
            var check = StoredSelections.FirstOrDefault(s => s.Description == userInput);

            if (check != null)
            {
                // The action runs later, when the confirmation dialog answers; it captures the
                // matching group in check.
                Action<System.Windows.Forms.DialogResult> action = result =>
                {
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Switching the group loads its stored channels; the user's channels are
                        // put back so that they are what overwrites the group.
                        var channels = SelectedChannels;
                        SelectionGroup = check;
                        SelectedChannels = channels;

                        UpdateExistingSelectionGroup();
                    }
                };

                // Any answer other than Yes leaves both groups and the working selection
                // unchanged.
                ConfirmationMessage sendmsg = new ConfirmationMessage(action);

                sendmsg.Title = Resource.lbConfirm;
                sendmsg.Message = string.Format(Resource.askToOverwriteSelectionGroup, userInput);

                _ag.GetEvent<ConfirmationRequestEvent>().Publish(sendmsg);

                return;
            }

            CreateNewSelectionGroup(userInput);

            // The new group is looked up again by description after it has been saved; if two
            // groups share that description, the first one in the list is selected.
            SelectionGroup = StoredSelections.FirstOrDefault(s => s.Description == userInput);
        }

        /// <summary>
        /// Rewrites the current group's stored sources and channels from SelectedChannels, attaches
        /// navigation entities from _dbContext, and saves. SelectionGroup must belong to _dbContext
        /// for the changes to be tracked.
        /// </summary>
        private void UpdateExistingSelectionGroup()
        {
            // Existing child rows are emptied one by one before the current selection is written
            // back, so the stored group ends up exactly matching SelectedChannels.
            while (SelectionGroup.SelectedChannels.Count > 0)
            {
                SelectionGroup.SelectedChannels.RemoveAt(0);
            }

            while (SelectionGroup.SelectedSources.Count > 0)
            {
                SelectionGroup.SelectedSources.RemoveAt(0);
            }

            // One source row is added per distinct source, and one channel row per selected
            // channel.
            foreach (int s in SelectedChannels.Select(s => s.SourceId).Distinct())
            {
                SelectionGroup.SelectedSources.Add(new SelectionGroupSource
                {
                    SelectionGroup = SelectionGroup,
                    SelectionGroupId = SelectionGroup.Id,
                    SourceId = s
                });
            }

            foreach (var s in SelectedChannels)
            {
                SelectionGroup.SelectedChannels.Add(new SelectionGroupChannel
                {
                    SelectionGroup = SelectionGroup,
                    SelectionGroupId = SelectionGroup.Id,
                    SourceId = s.SourceId,
                    ChannelId = s.ChannelId
                });
            }

            // The navigation properties are attached from _dbContext so that saving links to the
            // existing Source and Channel rows instead of adding new ones.
            foreach (var s in SelectionGroup.SelectedSources)
            {
                // A source id with no matching row leaves Source null on that entry.
                var check = _dbContext.Sources.FirstOrDefault(p => p.Id == s.SourceId);

                s.Source = check;
            }

            foreach (var s in SelectionGroup.SelectedChannels)
            {
                s.Source = _dbContext.Sources.FirstOrDefault(p => p.Id == s.SourceId);

                s.Channel = _dbContext.Channels.FirstOrDefault(c => c.SourceId == s.SourceId
                    && c.Id == s.ChannelId);
            }

            // Save reports any database error itself and returns normally.
            Save();
        }

        /// <summary>
        /// Builds a new group from SelectedChannels with a generated key, adds it to the context
        /// and to StoredSelections, and saves. The caller then selects it by description.
        /// </summary>
        private void CreateNewSelectionGroup(string userInput)
        {
            // The prefix is a format string; formatting it with string.Empty gives "SG" or "FG"
            // for the StartsWith search below.
            string prefix = ShowList ? "SG{0}" : "FG{0}";

            // With no stored group of this prefix, the first key is SG1 or FG1.
            int maxindex = 1;

            if (StoredSelections != null)
            {
                if (StoredSelections.Count > 0)
                {
                    // Generated keys are "SG<n>" for list groups and "FG<n>" for graph groups. The
                    // next number is one above the highest existing one, so with SG1 and SG4
                    // stored, the next key is SG5.
                    List<SelectionGroup> temp = StoredSelections.Where(s => s.Id.StartsWith(string.Format(prefix, string.Empty))).ToList();

                    if (temp.Count() > 0)
                    {
                        // Substring(2) drops the two-letter prefix; a stored name whose remainder
                        // is not an integer makes Convert.ToInt32 throw.
                        maxindex = temp.Max(s => Convert.ToInt32(s.Id.Substring(2))) + 1;
                    }
                }
            }

            // The Type stored with the group decides which mode lists it next time
            // LoadSelectionGroups runs.
            SelectionGroup test = new SelectionGroup
            {
                Id = string.Format(prefix, maxindex),
                Description = userInput,
                Type = ShowList ? SelectionGroupType.ScadaList : SelectionGroupType.ScadaGraph
            };

            // Each source appears once. Channels 1 and 2 of source 3 give one source row and two
            // channel rows.
            foreach (int s in SelectedChannels.Select(s => s.SourceId).Distinct())
            {
                test.SelectedSources.Add(new SelectionGroupSource
                {
                    SelectionGroup = test,
                    SelectionGroupId = test.Id,
                    SourceId = s
                });
            }

            foreach (var s in SelectedChannels)
            {
                test.SelectedChannels.Add(new SelectionGroupChannel
                {
                    SelectionGroup = test,
                    SelectionGroupId = test.Id,
                    SourceId = s.SourceId,
                    ChannelId = s.ChannelId
                });
            }

            // The group is added to the context before its navigation properties are resolved, so
            // SaveChanges inserts it together with its child rows.
            _dbContext.SelectionGroups.Add(test);

            if (StoredSelections == null)
                StoredSelections = new ObservableCollection<SelectionGroup>();

            // Adding it here lets SaveSelection_Callback find the new group by description right
            // after this returns.
            StoredSelections.Add(test);

            foreach (var s in test.SelectedSources)
            {
                var check = _dbContext.Sources.FirstOrDefault(p => p.Id == s.SourceId);

                s.Source = check;
            }

            foreach (var s in test.SelectedChannels)
            {
                s.Source = _dbContext.Sources.FirstOrDefault(p => p.Id == s.SourceId);

                s.Channel = _dbContext.Channels.FirstOrDefault(c => c.SourceId == s.SourceId
                    && c.Id == s.ChannelId);
            }

            // If SaveChanges fails, the group stays in the context and in StoredSelections, and
            // the error is shown.
            Save();

            _selectionIsDirty = true;
        }

        /// <summary>
        /// Asks for confirmation through an event and deletes the current group only when the
        /// answer is Yes. The group's child rows are emptied before the group itself is removed.
        /// </summary>
        private void DeleteSelection()
        {
            // The "Default" group cannot be deleted.
            if (SelectionGroup.Id == "Default")
                return;

            ConfirmationMessage sendmsg;

            // The action reads SelectionGroup when the dialog answers, not when this method runs.
            Action<System.Windows.Forms.DialogResult> action = result =>
            {
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // Child rows are emptied first, then the group is removed from the context and
                    // from the list, and the selection falls back to the group described as
                    // "Default" before saving.
                    while (SelectionGroup.SelectedChannels.Count > 0)
                    {
                        SelectionGroup.SelectedChannels.RemoveAt(0);
                    }

                    while (SelectionGroup.SelectedSources.Count > 0)
                    {
                        SelectionGroup.SelectedSources.RemoveAt(0);
                    }

                    // The group is removed from the context first and then from the bound list.
                    _dbContext.SelectionGroups.Remove(SelectionGroup);

                    StoredSelections.Remove(SelectionGroup);

                    // Looking the group up by Description means a "Default" group is found only if
                    // its description is exactly that text.
                    SelectionGroup = StoredSelections.FirstOrDefault(s => s.Description == "Default");

                    Save();

                    _selectionIsDirty = true;
                }
            };

            // The message title and text come from resources; the action does the deletion.
            sendmsg = new ConfirmationMessage(action);

            sendmsg.Title = Resource.lbConfirm;
            sendmsg.Message = Resource.askToDeleteSelectionGroup;

            _ag.GetEvent<ConfirmationRequestEvent>().Publish(sendmsg);
        }

        /// <summary>
        /// Save handles its own exceptions, so the catch here mainly covers the navigation call.
        /// </summary>
        private void Ok()
        {
            try
            {
                Save();

                // Navigates the "ContentRegion" region to "MdiView", which triggers
                // OnNavigatedFrom on this view model.
                _rg.RequestNavigate("ContentRegion", "MdiView");
            }
            catch (Exception ex)
            {
                _ag.ShowException(Resource.Opslaan_Toevoegen_Wijzigen, ex);
            }
        }

        /// <summary>
        /// Every selection-group change ends here. Errors are shown but not rethrown, so callers
        /// carry on as if the save had succeeded.
        /// </summary>
        private void Save()
        {
            try
            {
                _dbContext.SaveChanges();
            }
            catch (Exception ex)
            {
                _ag.ShowException(Resource.Opslaan_Toevoegen_Wijzigen, ex);
            }
        }

        /// <summary>
        /// Must run on the UI thread because it changes chart controls. Any exception from the
        /// build or refresh is swallowed, and the finally block resets IsBusy and the dirty flag
        /// either way.
        /// </summary>
        private void GenerateGraph(Dictionary<Channel, List<GraphValue>> data)
        {
            try
            {
                IsBusy = true;

                // The short sleep runs on the UI thread after IsBusy is set.
                Thread.Sleep(10);

                // A changed selection, date range or graph type forces a full rebuild of axes,
                // series and legend; otherwise only the data sources of the existing series are
                // replaced.
                if (_selectionIsDirty)
                {
                    if (!BuildUpGraph(data))
                    {
                        return;
                    }
                }
                else
                {
                    if (!RefreshGraphData(data))
                    {
                        return;
                    }
                }

                // These raises are skipped when the build or refresh returns false, because the
                // early return jumps to finally.
                ShowLineGraphCommand.RaiseCanExecuteChanged();
                ShowColumnGraphCommand.RaiseCanExecuteChanged();
                ShowScatterGraphCommand.RaiseCanExecuteChanged();
                ShowSplineGraphCommand.RaiseCanExecuteChanged();
                ShowStepLineGraphCommand.RaiseCanExecuteChanged();
                AddMarkerCommand.RaiseCanExecuteChanged();
                SetLimitCommand.RaiseCanExecuteChanged();
                AddCommentCommand.RaiseCanExecuteChanged();
                AutoScaleCommand.RaiseCanExecuteChanged();
                SaveScreenshotCommand.RaiseCanExecuteChanged();
                PrintScreenshotCommand.RaiseCanExecuteChanged();
            }
            catch
            {
            }
            finally
            {
                IsBusy = false;
                // The dirty flag is cleared in finally even when the build failed, so the next
                // load only tries a refresh unless something marks the selection dirty again.
                _selectionIsDirty = false;
            }
        }

        /// <summary>
        /// Clears both charts and rebuilds axes, series and legend from data. Returns false on any
        /// exception, which makes GenerateGraph skip its command refresh.
        /// </summary>
        private bool BuildUpGraph(Dictionary<Channel, List<GraphValue>> data)
        {
            bool resultvalue;

            try
            {
                // Appearance settings are requested before the axes and series are created.
                _ag.RequestCurrentAppearances();

                // Existing axes and series are removed first, so the build always starts from
                // empty charts, limit lines and comments included.
                ClearGraphs();

                // With no selected channels, only the empty frame is drawn and the legend is left
                // as it was.
                if (SelectedChannels == null || SelectedChannels.Count == 0)
                {
                    BuildEmptyGraph();
                    return true;
                }

                // Channels whose query returned no rows are not in seriesList.
                ObservableCollection<SeriesData> seriesList = GetGraphData(data);

                if (seriesList.Count > 0)
                {
                    // Both axis ranges come from the earliest and latest timestamps over all
                    // series together, so every channel shares one time span.
                    DateTime min = GraphHelper.GetMinimumDateTime(seriesList);
                    DateTime max = GraphHelper.GetMaximumDateTime(seriesList);

                    ObservableCollection<SeriesData> legenda = new ObservableCollection<SeriesData>();
                    // The empty "co" series is passed to CreateChartSeries as the comment carrier.
                    // AddComment_Callback later appends points to the first series whose name
                    // starts with "co".
                    legenda.Add(new SeriesData
                    {
                        Name = "co",
                        Values = new ObservableCollection<GraphValue>(),
                        Color = System.Drawing.Color.Empty,
                        Title = string.Empty
                    });

                    // The Scatter flag is passed to both axis builders so scatter charts get a
                    // different axis set from the category-style types.
                    Graph.Axes.AddRange(
                        GraphHelper.GetGraphAxes(GraphType == GraphType.Scatter, false, XAxisLabelType.Time, seriesList, min, max));

                    PreviewGraph.Axes.AddRange(
                        GraphHelper.GetPreviewGraphAxes(GraphType == GraphType.Scatter, false, XAxisLabelType.Time, seriesList, min, max));

                    // The first legenda entry, the empty "co" series, is passed along with the
                    // data series.
                    Graph.Series.AddRange(GraphHelper.GetGraphSeries(GraphType, Graph.Axes, seriesList, legenda[0]));

                    // The preview chart gets its own axes and series built from the same
                    // seriesList.
                    PreviewGraph.Series.AddRange(GraphHelper.GetPreviewGraphSeries(GraphType, PreviewGraph.Axes, seriesList));
                }
                else
                {
                    BuildEmptyGraph();
                }

                // Without a Legenda panel the chart is still built; only the legend is skipped.
                if (Legenda != null)
                {
                    Legenda.Children.Clear();

                    Border border = new Border();

                    StackPanel spInner = new StackPanel();
                    spInner.Orientation = Orientation.Vertical;
                    spInner.CanVerticallyScroll = true;

                    // An empty seriesList leaves one border with an empty inner panel.
                    foreach (var item in seriesList)
                    {
                        spInner.Children.Add(GraphHelper.CreateLegendItem(Graph.Series, item, "co", checkBox_Click, cp_SelectedColorChanged));
                    }

                    border.Child = spInner;

                    Legenda.Children.Add(border);
                }

                // Reaching here means every step ran without an exception.
                resultvalue = true;
            }
            catch
            {
                resultvalue = false;
            }

            return resultvalue;
        }

        /// <summary>
        /// Replaces ItemsSource on series and axes that already exist, keeping limit lines,
        /// comments, colours and legend. Returns false on any exception.
        /// </summary>
        private bool RefreshGraphData(Dictionary<Channel, List<GraphValue>> data)
        {
            bool resultValue;

            try
            {
                // An empty selection clears both charts and shows the empty frame, the same as a
                // full rebuild would.
                if (SelectedChannels == null || SelectedChannels.Count == 0)
                {
                    ClearGraphs();

                    BuildEmptyGraph();
                    return true;
                }

                // Appearance settings are requested only when there is data to apply.
                _ag.RequestCurrentAppearances();

                ObservableCollection<SeriesData> seriesList = GetGraphData(data);

                if (seriesList.Count > 0)
                {
                    foreach (var series in seriesList)
                    {
                        // The maximum is taken over all series, so every refreshed axis ends at
                        // the same latest time. It does not depend on the loop variable.
                        DateTime max = GraphHelper.GetMaximumDateTime(seriesList);

                        // Series are matched by the name "co" plus the SeriesData name, that is
                        // source name and channel description. A channel whose series was not
                        // built during the last full rebuild is skipped here.
                        Series graphSeries = Graph.Series.FirstOrDefault(g => g.Name == "co" + series.Name);

                        if (graphSeries != null)
                        {
                            // The series keeps its style and visibility; only its points change.
                            graphSeries.ItemsSource = series.Values;

                            // The x axis of a series is found by its position in Graph.Series, as
                            // "de" plus that index. This only matches if the series order still
                            // follows how the axes were named at build time.
                            CategoryDateTimeXAxis axis = Graph.Axes
                                .FirstOrDefault(a => a.Name == string.Format("de{0}", Graph.Series.IndexOf(graphSeries))) as
                                CategoryDateTimeXAxis;

                            if (axis != null)
                            {
                                axis.ItemsSource = series.Values;
                                axis.MaximumValue = max;
                            }
                        }

                        Series graphSeriesPreview =
                            PreviewGraph.Series.FirstOrDefault(g => g.Name == "co" + series.Name);

                        if (graphSeriesPreview != null)
                        {
                            graphSeriesPreview.ItemsSource = series.Values;

                            // The preview axis is looked up with the main chart's series index, so
                            // the preview axes must be named in the same order as the main series.
                            CategoryDateTimeXAxis axisPreview =
                                PreviewGraph.Axes.FirstOrDefault(
                                    a => a.Name == string.Format("de{0}", Graph.Series.IndexOf(graphSeries))) as
                                    CategoryDateTimeXAxis;

                            if (axisPreview != null)
                            {
                                axisPreview.ItemsSource = series.Values;
                                axisPreview.MaximumValue = max;
                            }
                        }
                    }
                }

                resultValue = true;
            }
            catch
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Draws only on the main chart; the preview chart is left untouched.
        /// </summary>
        private void BuildEmptyGraph()
        {
            if (Graph == null)
            {
                return;
            }

            // The empty graph still gets a time axis over the selected range and a 0 to 100 value
            // axis built from two dummy points, so the chart shows a frame before any data is
            // loaded.
            Graph.Axes.Add(GraphHelper.CreateDateTimeXAxis("da0", null, StartDate, EndDate, XAxisLabelType.Time, true));

            AxisCollection axes = Graph.Axes;
            // The second format argument is not used; the name is "do" followed by the axis count
            // at this moment, which is 1 after the x axis above.
            string name = string.Format("do{0}", Graph.Axes.Count, 1);
            string title = string.Empty;

            // The two points only set the value axis range; no series is added, so CanShowGraph
            // stays false on the empty frame.
            List<GraphValue> values = new List<GraphValue>
            {
                new GraphValue { Timestamp = StartDate, Value = 0 },
                new GraphValue { Timestamp = EndDate, Value = 100 }
            };

            // Axes are added through the same collection, so the y axis follows the x axis "da0".
            axes.Add(GraphHelper.CreateNumericYAxis(name, title, values, false, true, true));
        }

        /// <summary>
        /// Each collection is checked for null and emptiness before clearing, so this can run
        /// before the charts are attached or populated.
        /// </summary>
        private void ClearGraphs()
        {
            if (Graph != null)
            {
                if (Graph.Axes != null)
                {
                    if (Graph.Axes.Count > 0)
                        Graph.Axes.Clear();
                }
            }

            if (PreviewGraph != null)
            {
                if (PreviewGraph.Axes != null)
                {
                    if (PreviewGraph.Axes.Count > 0)
                        PreviewGraph.Axes.Clear();
                }
            }

            if (Graph != null)
            {
                if (Graph.Series != null)
                {
                    if (Graph.Series.Count > 0)
                        Graph.Series.Clear();
                }
            }

            if (PreviewGraph != null)
            {
                if (PreviewGraph.Series != null)
                {
                    if (PreviewGraph.Series.Count > 0)
                        PreviewGraph.Series.Clear();
                }
            }
        }

        /// <summary>
        /// Turns each non-empty dictionary entry into a SeriesData named from source and channel.
        /// Source "Plant" with channel "Temp" gives "Plant.Temp", and chart series are then looked
        /// up as "coPlant.Temp".
        /// </summary>
        private ObservableCollection<SeriesData> GetGraphData(Dictionary<Channel, List<GraphValue>> data)
        {
            ObservableCollection<SeriesData> seriesList = new ObservableCollection<SeriesData>();

            foreach (var c in data)
            {
                // Channels with no rows get no series, so a selection whose channels are all empty
                // falls back to the empty graph.
                if (c.Value.Count != 0)
                {
                    seriesList.Add(new SeriesData
                    {
                        Name = c.Key.Source.Name + "." + c.Key.Description,
                        Color = c.Key.OutputColor,
                        Values = new ObservableCollection<GraphValue>(c.Value)
                    });
                }
            }

            return seriesList;
        }

        /// <summary>
        /// Each of these five handlers only forwards its own GraphType value to ChangeGraphType.
        /// </summary>
        private void ColumnGraph()
        {
            ChangeGraphType(GraphType.Column);
        }

        private void LineGraph()
        {
            ChangeGraphType(GraphType.Line);
        }

        private void ScatterGraph()
        {
            ChangeGraphType(GraphType.Scatter);
        }

        private void SplineGraph()
        {
            ChangeGraphType(GraphType.Spline);
        }

        private void StepLineGraph()
        {
            ChangeGraphType(GraphType.StepLine);
        }

        /// <summary>
        /// Marks the selection dirty and redraws from the cached data without querying again; with
        /// no cached data only the stored type changes and the next load uses it.
        /// </summary>
        private void ChangeGraphType(GraphType type)
        {
            GraphType = type;

            _selectionIsDirty = true;

            // _graphList is null until the first LoadHistory run.
            if (_graphList != null)
            {
                if (_graphList.Count > 0)
                    GenerateGraph(_graphList);
            }
        }

        /// <summary>
        /// Adding a marker is not supported; the command reports a NotSupportedException and does
        /// nothing else.
        /// </summary>
        private void AddMarker(int? obj)
        {
            _ag.ShowException(Resource.lbHistory, new NotSupportedException());
        }

        /// <summary>
        /// Opens the limit dialog for high (1) or low (2) and applies the result in
        /// SetLimit_Callback.
        /// </summary>
        private void SetLimit(int? obj)
        {
            if (!obj.HasValue)
                return;

            int limitIndex = obj.Value;

            ShowSetLimitMessage sendmsg;

            // Limit lines are overlays named "ov1" for high and "ov2" for low, matching the menu
            // CommandParameter. An existing line seeds the dialog with its axis, colour and value.
            ValueOverlay overlay = Graph.Series.FirstOrDefault(s => s.Name == string.Format("ov{0}", limitIndex)) as ValueOverlay;

            // Every y axis is offered so the user can choose which scale the limit line belongs
            // to.
            IEnumerable<Axis> axes = Graph.Axes.Where(a => a.IsYAxis);

            if (overlay != null)
            {
                // An existing overlay must have a SolidColorBrush and a NumericYAxis, because both
                // are cast without checks.
                sendmsg = new ShowSetLimitMessage(string.Format(Resource.LimitLabel, limitIndex), axes, (NumericYAxis)overlay.Axis, ((SolidColorBrush)overlay.Brush).Color, overlay.Value, limitIndex, SetLimit_Callback);
            }
            else
            {
                // With no existing line, the default colour is red for the high limit and yellow
                // for the others.
                sendmsg = new ShowSetLimitMessage(string.Format(Resource.LimitLabel, limitIndex), axes, null, limitIndex == 1 ? Colors.Red : Colors.Yellow, 0d, limitIndex, SetLimit_Callback);
            }

            // The dialog is shown by the event's handler, which calls SetLimit_Callback with the
            // edited message.
            ShowSetLimitEvent showSetLimitEvent = _ag.GetEvent<ShowSetLimitEvent>();
            showSetLimitEvent.Publish(sendmsg);
        }

        /// <summary>
        /// A null message means the dialog was cancelled. For example, a limit of 0.00005 removes
        /// the line, while 75 draws or moves it to 75 on the chosen axis.
        /// </summary>
        private void SetLimit_Callback(ShowSetLimitMessage mesg)
        {
            if (mesg == null)
                return;

            try
            {
                ValueOverlay overlay =
                    Graph.Series.FirstOrDefault(s => s.Name == string.Format("ov{0}", mesg.SerieIndex)) as ValueOverlay;

                bool overlayWasAdded = true;

                // A limit value whose absolute size is below 0.0001 counts as zero and removes the
                // line, so a limit of exactly 0 cannot be drawn.
                if (Math.Abs(mesg.LimitValue) < 0.0001)
                {
                    if (overlay != null)
                    {
                        Graph.Series.Remove(overlay);
                    }

                    return;
                }

                // A new overlay is added to the series collection only after its properties are
                // set; an existing one is updated in place.
                if (overlay == null)
                {
                    overlay = new ValueOverlay();

                    overlayWasAdded = false;
                }

                // The name is set on every update so later lookups by "ov" plus the index find
                // this overlay.
                overlay.Name = string.Format("ov{0}", mesg.SerieIndex);
                overlay.Title = mesg.Title;
                overlay.Value = mesg.LimitValue;
                overlay.Brush = new SolidColorBrush(mesg.Color);
                overlay.Thickness = 2;
                // A 3 on, 1 off dash pattern at two pixels and half opacity keeps the limit line
                // distinct from data series.
                DoubleCollection dc = new DoubleCollection();
                dc.Add(3);
                dc.Add(1);
                overlay.DashArray = dc;
                overlay.StartCap = PenLineCap.Flat;
                overlay.Opacity = 0.5;

                if (!overlayWasAdded)
                {
                    Graph.Series.Add(overlay);
                }
            }
            catch (Exception ex)
            {
                _ag.ShowException(Resource.SetLimitLabel, ex);
            }
        }

        /// <summary>
        /// Opens the comment dialog with defaults: no axis chosen, Y value 0, X at the time axis's
        /// minimum, series name "co", empty text.
        /// </summary>
        private void AddComment(int? obj)
        {
            if (!obj.HasValue)
                return;
            
            // The first non-numeric axis is taken as the time axis; without a date-time category
            // axis no comment can be added.
            var axis = Graph.Axes.FirstOrDefault(a => !a.IsYAxis) as CategoryDateTimeXAxis;

            if (axis == null)
                return;
            
            // All y axes are offered so the comment can be placed against any scale.
            IEnumerable<Axis> axes = Graph.Axes.Where(a => a.IsYAxis);

            // The 0 argument is passed unchanged as given in the message constructor.
            ShowAddCommentMessage sendmesg = new ShowAddCommentMessage(
                axes,
                null,
                0d,
                axis.MinimumValue,
                0,
                "co",
                "",
                AddComment_Callback);

            ShowAddCommentEvent sendev = _ag.GetEvent<ShowAddCommentEvent>();

            sendev.Publish(sendmesg);
        }

        /// <summary>
        /// Returns without change when the message is null, no "co" series exists, or its items are
        /// not an ObservableCollection of GraphValue.
        /// </summary>
        private void AddComment_Callback(ShowAddCommentMessage mesg)
        {
            if (mesg == null)
                return;

            try
            {
                // A comment becomes an extra point in the first series named "co…". Its text is
                // stored in Comment and its position is the chosen tick and Y value.
                Series commentSeries = Graph.Series.FirstOrDefault(s => s.Name.StartsWith("co"));

                if (commentSeries == null)
                {
                    return;
                }

                // Adding to the ObservableCollection updates the bound series in place, without
                // rebuilding the chart.
                ObservableCollection<GraphValue> values = commentSeries.ItemsSource as ObservableCollection<GraphValue>;

                if (values == null)
                {
                    return;
                }

                // The new point uses the X time and Y value chosen in the dialog.
                values.Add(new GraphValue
                {
                    Timestamp = mesg.XAxisDateTime,
                    Value = mesg.YAxisValue,
                    Comment = mesg.Comment
                });
            }
            catch (Exception ex)
            {
                _ag.ShowException(Resource.otherAddCommentLabel, ex);
            }
        }

        /// <summary>
        /// Resetting the zoom returns the chart to its full extent; with no chart, nothing happens.
        /// </summary>
        private void AutoScale()
        {
            if (Graph != null)
            {
                Graph.ResetZoom();
            }
        }

        /// <summary>
        /// Asks for a PNG path through the save dialog event; SaveScreenshot_Callback writes the
        /// file.
        /// </summary>
        private void SaveScreenshot()
        {
            ShowSaveFileDialogEvent saveFileDialogEvent = _ag.GetEvent<ShowSaveFileDialogEvent>();

            SaveFileMessage sendfmsg = new SaveFileMessage(SaveScreenshot_Callback);

            sendfmsg.Title = Resource.lbSavePicture;
            sendfmsg.DefaultExtension = ".png";
            sendfmsg.Filter = "PNG (*.png)|*.png";

            saveFileDialogEvent.Publish(sendfmsg);            
        }
        
        /// <summary>
        /// Renders the whole View element, not only the chart, into a bitmap of its current size.
        /// </summary>
        private void SaveScreenshot_Callback(string filename)
        {
            if (View == null)
                return;

            // The rendered size is truncated to whole pixels at 96 dpi, so one device pixel equals
            // one unit.
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)View.RenderSize.Width, (int)View.RenderSize.Height, 96d, 96d, PixelFormats.Default);

            bmp.Render(View);

            var image = new PngBitmapEncoder();

            image.Frames.Add(BitmapFrame.Create(bmp));

            // FileMode.Create replaces an existing file with the same name.
            var fs = new FileStream(filename, FileMode.Create);

            image.Save(fs);

            fs.Close();
        }

        /// <summary>
        /// Printing goes through the report preview rather than a direct printer call.
        /// </summary>
        private void PrintScreenshot()
        {
            HandleGraphReport("print");
        }

        /// <summary>
        /// Builds print data from the chart and legend plus the date range, and publishes it for
        /// report preview. Only "print" publishes anything; "excel" and any other value return
        /// without output.
        /// </summary>
        private void HandleGraphReport(string action)
        {
            if (Graph == null)
            {
                return;
            }

            _ag.RequestCurrentAppearances();

            List<object> graphData = new List<object>
            {
                GetPrintData(Graph, Legenda, Source)
            };

            // The report receives the range under the keys "From" and "Until".
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            parameters.Add("From", StartDate);
            parameters.Add("Until", EndDate);

            // Callers pass "print" or "excel", and unknown values fall through without effect.
            switch (action)
            {
                case "print":
                    {
                        _ag.GetEvent<ShowReportPreviewEvent>().Publish(
                            new ShowReportPreviewMessage("AM.ACD_VIEW_N_DATASTROOM_BALK_ONLINE.rdlc",
                            graphData, "AmDataset", null, null, parameters));

                        return;
                    }
                // This branch returns without producing anything.
                case "excel":
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// Captures the chart and the legend as bitmaps at scale 1.0 while the chart's colours are
        /// swapped for printing, then swaps them back.
        /// </summary>
        private GraphPrintData GetPrintData(XamDataChart graph, FrameworkElement legenda, Source source)
        {
            GraphPrintData result;

            // Colours are swapped for printing and then swapped back. Both calls must run, or the
            // on-screen chart keeps inverted colours.
            SwitchWhiteAndBlack(graph);

            graph.UpdateLayout();

            foreach (var item in graph.Series)
            {
                item.UpdateLayout();
            }

            foreach (var item in graph.Axes)
            {
                item.Refresh(true);
                item.UpdateLayout();
            }            

            // Both bitmaps are taken while the swapped colours are in effect.
            result = new GraphPrintData
            {
                Source = source,
                Graph = GraphHelper.GetBitmapFromUiElement(graph, 1.0),
                Legenda = GraphHelper.GetBitmapFromUiElement(legenda, 1.0)
            };

            SwitchWhiteAndBlack(graph);

            return result;
        }

        /// <summary>
        /// Only an XamDataChart is handled; any other element is left unchanged. Only solid-colour
        /// brushes on the background and on axis labels and titles are switched.
        /// </summary>
        private void SwitchWhiteAndBlack(UIElement element)
        {
            XamDataChart graph = element as XamDataChart;

            if (graph != null)
            {
                SolidColorBrush graphBackground = graph.Background as SolidColorBrush;

                if (graphBackground != null)
                {
                    // Only solid brushes are switched: white becomes black and any other colour
                    // becomes white.
                    graph.Background = graphBackground.Color == Colors.White
                        ? new SolidColorBrush(Colors.Black)
                        : new SolidColorBrush(Colors.White);
                }

                // Labels and titles of every axis follow the same rule as the background.
                foreach (Axis item in graph.Axes)
                {
                    if (item.LabelSettings != null)
                    {
                        SolidColorBrush testlabel = item.LabelSettings.Foreground as SolidColorBrush;

                        if (testlabel != null)
                        {
                            item.LabelSettings.Foreground =
                                testlabel.Color == Colors.White
                                    ? new SolidColorBrush(Colors.Black)
                                    : new SolidColorBrush(Colors.White);
                        }
                    }

                    if (item.TitleSettings != null)
                    {
                        SolidColorBrush testtitle = item.TitleSettings.Foreground as SolidColorBrush;

                        if (testtitle != null)
                        {
                            item.TitleSettings.Foreground =
                                testtitle.Color == Colors.White
                                    ? new SolidColorBrush(Colors.Black)
                                    : new SolidColorBrush(Colors.White);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides a data series in both charts when its legend checkbox changes. The Tag
        /// holds the series key without the "co" prefix.
        /// </summary>
        private void checkBox_Click(object sender, RoutedEventArgs e)
        {
            if (Graph == null)
            {
                return;
            }

            var check = sender as CheckBox;

            if (check != null)
            {
                // A null IsChecked (third state) leaves both series as they are.
                if (check.IsChecked.HasValue)
                {
                    string key = check.Tag.ToString();

                    // The CheckBox Tag holds the series key. The main and preview series are shown
                    // or hidden together, so both charts must contain that series.
                    Series series = Graph.Series["co" + key];
                    series.Visibility = check.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

                    Series seriesPreview = PreviewGraph.Series["co" + key];
                    seriesPreview.Visibility = check.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Applies a picked colour to the series and markers named "co" plus the picker's Tag, in
        /// both charts. Category series and scatter series are tried separately, and either cast
        /// may miss.
        /// </summary>
        private void cp_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
        {
            if (Graph == null)
            {
                return;
            }

            var colorpicker = sender as ColorPicker;

            if (colorpicker != null)
            {
                string key = colorpicker.Tag.ToString();

                // The colour is applied to whichever category or scatter series carries the key,
                // in both the main chart and the preview chart.
                HorizontalAnchoredCategorySeries series = Graph.Series["co" + key] as HorizontalAnchoredCategorySeries;

                // A picker whose SelectedColor is null changes nothing.
                if (series != null)
                {
                    if (colorpicker.SelectedColor.HasValue)
                    {
                        Color color = colorpicker.SelectedColor.Value;
                        series.Brush = new SolidColorBrush(color);
                        series.MarkerBrush = new SolidColorBrush(color);
                    }
                }

                HorizontalAnchoredCategorySeries seriesPreview = PreviewGraph.Series["co" + key] as HorizontalAnchoredCategorySeries;

                if (seriesPreview != null)
                {
                    if (colorpicker.SelectedColor.HasValue)
                    {
                        Color color = colorpicker.SelectedColor.Value;
                        seriesPreview.Brush = new SolidColorBrush(color);
                        seriesPreview.MarkerBrush = new SolidColorBrush(color);
                    }
                }

                // Scatter series do not match the category cast above, so they are looked up again
                // by the same name.
                ScatterSeries scatterSeries = Graph.Series["co" + key] as ScatterSeries;

                if (scatterSeries != null)
                {
                    if (colorpicker.SelectedColor.HasValue)
                    {
                        Color color = colorpicker.SelectedColor.Value;
                        scatterSeries.Brush = new SolidColorBrush(color);
                        scatterSeries.MarkerBrush = new SolidColorBrush(color);
                    }
                }

                ScatterSeries scatterSeriesPreview = PreviewGraph.Series["co" + key] as ScatterSeries;

                if (scatterSeriesPreview != null)
                {
                    if (colorpicker.SelectedColor.HasValue)
                    {
                        Color color = colorpicker.SelectedColor.Value;
                        scatterSeriesPreview.Brush = new SolidColorBrush(color);
                        scatterSeriesPreview.MarkerBrush = new SolidColorBrush(color);
                    }
                }
            }
        }

        #region Implementation of INavigationAware

        /// <summary>
        /// Each visit reloads the selection groups and sources in the background, then publishes
        /// the toolbar for the current mode.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            LoadSelectionGroups();
            LoadSources();

            // ShowList and ShowGraph are exclusive, so only one toolbar is published per
            // navigation.
            if (ShowList)
            {
                BuildListToolbar();

                _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_listToolbarItems);
            }
            // In graph mode, the charts are cleared here while the background loads are still
            // running.
            if (ShowGraph)
            {
                BuildGraphToolbar();

                _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_graphToolbarItems);

                // The graph view starts with an empty frame and legend each time it is entered;
                // Legenda must already be set by then.
                ClearGraphs();
                BuildEmptyGraph();
                Legenda.Children.Clear();
            }            
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view and view model on every navigation
            // instead of reusing this one.
            return false;
        }

        /// <summary>
        /// Stops automatic refreshing, drops the table rows and removes this view's toolbar from
        /// the shell.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // This reads the timer property, which creates the timer if none exists yet, so
            // disabling here always has a timer to act on.
            AutomaticRefreshTimer.IsEnabled = false;
            OnPropertyChanged(() => AutomaticRefreshTimer);
            // Setting HistoryList to null empties the grid; the next list load assigns a new list.
            HistoryList = null;
            // Publishing null tells the toolbar subscribers that this view no longer supplies
            // items.
            _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(null);
        }

        #endregion

        /// <summary>
        /// These explicit members forward to the inherited properties, so the interface reports the
        /// same state as the base class.
        /// </summary>
        bool IHistoryViewModel.HasErrors
        {
            get { return HasErrors; }
        }

        string IHistoryViewModel.ErrorMessage
        {
            get { return ErrorMessage; }
        }

        /// <summary>
        /// Setting IsBusy through the interface changes the same inherited flag that LoadHistory
        /// and GenerateGraph set.
        /// </summary>
        bool IHistoryViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        bool IHistoryViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }

        /// <summary>
        /// Raised by LoadHistory before and after each run and by every SelectedChannels
        /// replacement.
        /// </summary>
        private bool CanLoadHistory()
        {
            // Loading needs at least one channel and is blocked while a load is running.
            return SelectedChannels.Count > 0 && !_loadingHistory;
        }

        /// <summary>
        /// Called after each LoadSources run, so AddChannels is enabled once at least one source
        /// exists.
        /// </summary>
        private bool CanAddChannels()
        {
            return Sources != null && Sources.Count() > 0;
        }

        /// <summary>
        /// Checks only the main chart; the preview chart is not considered.
        /// </summary>
        private bool CanShowGraph()
        {
            return Graph != null && Graph.Series.Count > 0;
        }

        /// <summary>
        /// Both of these ignore their int argument and test only whether the main chart has series.
        /// </summary>
        private bool CanAddCommentOrZoomToRegion(int? i)
        {
            return Graph != null && Graph.Series.Count > 0;
        }

        private bool CanAddHighOrLow(int? i)
        {
            return Graph != null && Graph.Series.Count > 0;
        }
        
        #endregion
    }
}
