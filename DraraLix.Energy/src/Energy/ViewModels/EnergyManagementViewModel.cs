/*
 * Backs the energy-management screens by loading selection groups (topologies and cost centers)
 * and sources from one database context, letting the user edit which sources and channels belong
 * to a group, and saving those edits through the same context. Loading runs in the background,
 * prunes stale channel links and then queues the menu, toolbar and tree builds on the dispatcher.
 * Clicks in the menu or tree set SelectionGroup and Source and navigate Prism regions. Edits set
 * _dataIsDirty, which enables Apply, and structural edits set _treeViewIsDirty, which makes
 * SaveChanges rebuild the menu and tree and reselect the current node. A separate path turns the
 * chosen time period and the group's channel tags into report previews or scheduled Quartz jobs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using GeoCoding;
using GeoCoding.Google;
using Infragistics.Controls.Menus;
using Quartz;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Controls;
using DraraLix.Common.Converters;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Interfaces;
using DraraLix.Common.Messages;
using DraraLix.Energy.Properties;
using DraraLix.Scheduling.Jobs.JobTypes;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.Energy.ViewModels
{
    using Resources = DraraLix.Energy.Properties.Resources;
    using Action = System.Action;

    /// <summary>
    /// Implements INavigationAware so Prism calls OnNavigatedTo, IsNavigationTarget and
    /// OnNavigatedFrom when its view is navigated to.
    /// </summary>
    public class EnergyManagementViewModel : ValidatingViewModel, IEnergyManagementViewModel, INavigationAware
    {
        /// <summary>
        /// Single context that tracks every loaded group, source and link. LoadDataInBackground and
        /// Cancel replace it, which drops any unsaved change tracked by the previous one, and
        /// SaveChanges commits whatever it tracks at that moment.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        private Infragistics.Controls.Menus.XamMenuItem _menuItem;
        private ObservableCollection<TreeItem> _treeItems;
        private ObservableCollection<XamMenuItem> _toolbarItems;
        private ObservableCollection<SelectionGroup> _selectionGroups;
        private ObservableCollection<Source> _sources;
        private ObservableCollection<Location> _locations;
        private SelectionGroup _selectionGroup;
        private Source _source;
        private Channel _channel;
        private string _selectedReport;
        /// <summary>
        /// Set by the edit commands and the property-changed handlers. ApplyCommand can execute
        /// only while it is true, and a successful save or the channel check on load clears it.
        /// </summary>
        private bool _dataIsDirty;
        /// <summary>
        /// Set by edits that change group names or membership. SaveChanges rebuilds the menu and
        /// tree only when it is true, and BuildTree clears it after a successful rebuild.
        /// </summary>
        private bool _treeViewIsDirty;
        /// <summary>
        /// Effective report range, with date and time combined. It is kept apart from _startDate
        /// and _endDate, which hold the calendar pickers' values, and RecalculateSelectedTimePeriod
        /// derives it from them.
        /// </summary>
        private DateTime _startDateTime;
        private DateTime _endDateTime;
        private DateTime _startDate;
        private DateTime _endDate;
        private TimePeriodSelection _timePeriodSelection;
        private TimeSpan _startTime;
        private TimeSpan _endTime;
        private bool _adjustTime;
        private XamDataTreeNode _selectedNode;
        /// <summary>
        /// Tree control handed in through Tree; ExpandAndSelectTreeItems focuses it after selecting
        /// a node.
        /// </summary>
        private XamDataTreeExtended _tree;
        private DelegateCommand _okCommand;
        private DelegateCommand _applyCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand<SelectionGroupType?> _addSelectionGroupCommand;
        private DelegateCommand _deleteSelectionGroupCommand;
        private DelegateCommand _addAllDevicesCommand;
        private DelegateCommand<IList> _addDevicesCommand;
        private DelegateCommand<IList> _deleteDevicesCommand;
        private DelegateCommand _deleteAllDevicesCommand;
        private DelegateCommand _addAllChannelsCommand;
        private DelegateCommand<IList> _addChannelsCommand;
        private DelegateCommand<IList> _deleteChannelsCommand;
        private DelegateCommand _deleteAllChannelsCommand;
        private DelegateCommand<SelectionGroup> _selectionGroupClickedCommand;
        private DelegateCommand<SelectionGroupSource> _sourceClickedCommand;
        private DelegateCommand<SelectionGroup> _menuPrintEnergyUsageCommand;
        private DelegateCommand<SelectionGroup> _loadPrintEnergyUsageCommand;
        private DelegateCommand<string> _handleEnergyManagementReportCommand;

        public EnergyManagementViewModel(IUnityContainer unityContainer, IEventAggregator eventAggregator, IRegionManager regionManager) : base(unityContainer, eventAggregator, regionManager)
        {
            // The default range is the last seven days up to now with the current time of day
            // kept, so neither end sits at midnight. StartTime and EndTime default to the full
            // day, 00:00:00 to 23:59:59.999 (the TimeSpan arguments are days, hours, minutes,
            // seconds, milliseconds).
            _startDateTime = DateTime.Now;
            _startDateTime = _startDateTime.AddDays(-7);
            _endDateTime = DateTime.Now;
            _startDate = DateTime.Now;
            _startDate = _startDate.AddDays(-7);
            _endDate = DateTime.Now;
            _startTime = new TimeSpan(0, 0, 0, 0);
            _endTime = new TimeSpan(0, 23, 59, 59, 999);

            // In the designer nothing is loaded and no commands or subscriptions are created, so
            // every command property stays null there.
            if (!IsInDesignMode)
            {
                // Starts the background load of groups and sources. The menu later built from them
                // binds the commands created below.
                LoadData(null);

                OkCommand = new DelegateCommand(Ok);
                CancelCommand = new DelegateCommand(Cancel);
                // Apply is enabled only while _dataIsDirty is true, so code that changes the flag
                // calls ApplyCommand.RaiseCanExecuteChanged afterwards.
                ApplyCommand = new DelegateCommand(Save, () => _dataIsDirty);
                AddAllDevicesCommand = new DelegateCommand(AddAllDevices);
                AddDevicesCommand = new DelegateCommand<IList>(AddDevices);
                DeleteDevicesCommand = new DelegateCommand<IList>(DeleteDevices);
                DeleteAllDevicesCommand = new DelegateCommand(DeleteAllDevices);
                AddAllChannelsCommand = new DelegateCommand(AddAllChannels);
                AddChannelsCommand = new DelegateCommand<IList>(AddChannels);
                DeleteChannelsCommand = new DelegateCommand<IList>(DeleteChannels);
                DeleteAllChannelsCommand = new DelegateCommand(DeleteAllChannels);
                AddSelectionGroupCommand = new DelegateCommand<SelectionGroupType?>(AddSelectionGroup);
                // Deleting and printing need a current group; the SelectionGroup setter re-raises
                // CanExecuteChanged on both commands whenever the group changes.
                DeleteSelectionGroupCommand = new DelegateCommand(DeleteSelectionGroup, () => SelectionGroup != null);
                SelectionGroupClickedCommand = new DelegateCommand<SelectionGroup>(SelectionGroupClicked);
                SourceClickedCommand = new DelegateCommand<SelectionGroupSource>(SourceClicked);
                // The menu version has no guard, so it runs with whatever group the menu item
                // passes as its parameter.
                MenuPrintEnergyUsageCommand = new DelegateCommand<SelectionGroup>(LoadPrintEnergyManagementReports);
                LoadPrintEnergyUsageCommand = new DelegateCommand<SelectionGroup>(LoadPrintEnergyManagementReports, ignore => SelectionGroup != null);
                HandleEnergyManagementReportCommand = new DelegateCommand<string>(HandleEnergyManagementReport);

                // Any change to sources reloads everything, and the menu and tree are then rebuilt
                // from the fresh context.
                _ag.GetEvent<SourcesChangedEvent>().Subscribe(LoadData);
                _ag.GetEvent<ChannelsChangedEvent>().Subscribe(ChannelsChanged);
                // Lets other code open this screen on a given group; a null payload selects the
                // first group.
                _ag.GetEvent<ShowEnergyManagementEvent>().Subscribe(SelectionGroupClicked);
            }
        }

        public XamMenuItem MenuItem
        {
            get { return _menuItem; }
            // Only BuildMenu replaces the root item, and it then publishes
            // EnergyManagementMenuItemsUpdatedEvent so subscribers can read it again.
            private set { SetProperty(ref _menuItem, value); }
        }

        public ObservableCollection<TreeItem> TreeItems
        {
            get { return _treeItems; }
            private set { SetProperty(ref _treeItems, value); }
        }

        public ObservableCollection<SelectionGroup> SelectionGroups
        {
            // A null field is replaced by an empty collection on first read, so callers can
            // enumerate it before any load. LoadDataInBackground sets it to null and then to the
            // loaded list.
            get { return _selectionGroups ?? (_selectionGroups = new ObservableCollection<SelectionGroup>()); }
            set { SetProperty(ref _selectionGroups, value); }
        }
        
        public ObservableCollection<Location> Locations
        {
            get { return _locations; }
            set { SetProperty(ref _locations, value); }
        }

        public ObservableCollection<Source> Sources
        {
            get { return _sources; }
            set
            {
                // AvailableSources is derived from Sources, so its bindings are refreshed here
                // only when the collection instance is replaced, not when items are added to it.
                if (SetProperty(ref _sources, value))
                {
                    OnPropertyChanged(() => AvailableSources);
                }
            }
        }

        /// <summary>
        /// Sources not yet linked to the current group, sorted by name. A cost center further keeps
        /// only sources with at least one cost-center meter channel. Example: with sources A, B and
        /// C where B is linked, a standard group gets A and C, and if only C has a cost-center
        /// meter, a cost center gets C alone. The result is null when there is no group or no
        /// sources are loaded.
        /// </summary>
        public IEnumerable<Source> AvailableSources
        {
            get
            {
                IOrderedEnumerable<Source> sources = null;
                if (SelectionGroup != null && _sources != null)
                {
                    sources = _sources.Where(s => SelectionGroup.SelectedSources.All(cs => cs.SourceId != s.Id)).OrderBy(s => s.Name);

                    return SelectionGroup.TypeValue == (int) SelectionGroupType.CostCenter
                        ? sources.Where(s => s.Channels.Any(c => c.IsCostCenterMeter))
                        : sources;
                }

                return null;
            }
        }

        /// <summary>
        /// Channels of the current Source that are not yet in the group, limited to cost-center
        /// meters for a cost center; null without a group or source. The query is lazy and re-reads
        /// SelectedChannels each time it is enumerated.
        /// </summary>
        public IEnumerable<Channel> AvailableChannels
        {
            get
            {
                IEnumerable<Channel> channels = null;
                if (SelectionGroup != null && _source != null)
                {
                    // A channel is matched by its SourceId and ChannelId pair, because ChannelId
                    // alone is not used as a unique key here.
                    channels = _source.Channels.Where(c => !SelectionGroup.SelectedChannels.Any(cc => cc.SourceId == c.SourceId && cc.ChannelId == c.ChannelId));

                    return SelectionGroup.TypeValue == (int) SelectionGroupType.CostCenter
                        ? channels.Where(c => c.IsCostCenterMeter)
                        : channels;
                }

                return null;
            }
        }

        /// <summary>
        /// The complement of AvailableChannels within the current Source's channels, with no
        /// cost-center filter. Channels of the group's other sources are never included, and the
        /// result is null without a group or source.
        /// </summary>
        public IEnumerable<Channel> SelectedChannels
        {
            get
            {
                IEnumerable<Channel> channels = null;
                if (SelectionGroup != null && _source != null)
                {
                    channels = _source.Channels.Where(c => SelectionGroup.SelectedChannels.Any(cc => cc.SourceId == c.SourceId && cc.ChannelId == c.ChannelId));
                }

                return channels;
            }
        }

        /// <summary>
        /// Changing the current group moves the PropertyChanged subscription to the new group,
        /// refreshes the group-dependent properties and commands, and rebuilds Locations for the
        /// map.
        /// </summary>
        public SelectionGroup SelectionGroup
        {
            get { return _selectionGroup; }
            set
            {
                if (_selectionGroup == value) return;

                // The handler is unhooked before replacing the group, so edits to a group that is
                // no longer shown stop marking the screen dirty.
                if (_selectionGroup != null) _selectionGroup.PropertyChanged -= SelectionGroup_PropertyChanged;

                SetProperty(ref _selectionGroup, value);

                OnPropertyChanged(() => AvailableSources);
                OnPropertyChanged(() => ShowCostCenterElements);
                OnPropertyChanged(() => Reports);

                DeleteSelectionGroupCommand.RaiseCanExecuteChanged();
                LoadPrintEnergyUsageCommand.RaiseCanExecuteChanged();

                if (_selectionGroup != null) _selectionGroup.PropertyChanged += SelectionGroup_PropertyChanged;

                // A pin is shown only when latitude is off zero by more than .0001 and longitude
                // by more than .001. A group with latitude 0 and any longitude gets an empty list.
                // A new collection is assigned each time, so SetProperty raises the change for
                // Locations.
                if (_selectionGroup != null && Math.Abs(_selectionGroup.Latitude) > .0001 && Math.Abs(_selectionGroup.Longtitude) > .001)
                {
                    Locations = new ObservableCollection<Location>
                    {
                        new Location(_selectionGroup.Latitude, _selectionGroup.Longtitude)
                    };
                }
                else Locations = new ObservableCollection<Location>();
            }
        }

        /// <summary>
        /// Unlike SelectionGroup, changing Source raises no change for AvailableChannels or
        /// SelectedChannels. Those lists are refreshed by the channel commands and by
        /// OnNavigatedTo.
        /// </summary>
        public Source Source
        {
            get { return _source; }
            set
            {
                if (_source == value) return;

                if (_source != null) _source.PropertyChanged -= _source_PropertyChanged;

                SetProperty(ref _source, value);

                if (_source != null) _source.PropertyChanged += _source_PropertyChanged;
                // AddAllChannelsCommand has no CanExecute predicate, so this only makes bound
                // controls query it again.
                AddAllChannelsCommand.RaiseCanExecuteChanged();
            }
        }

        public Channel Channel
        {
            get { return _channel; }
            set
            {
                if (_channel == value) return;

                if (_channel != null) _channel.PropertyChanged -= _channel_PropertyChanged;

                // The handler is attached only when SetProperty reports a real change.
                if (SetProperty(ref _channel, value))
                {
                    if (_channel != null) _channel.PropertyChanged += _channel_PropertyChanged;
                }
            }
        }

        public Visibility ShowCostCenterElements
        {
            get
            {
                return SelectionGroup != null && SelectionGroup.TypeValue == (int)SelectionGroupType.CostCenter
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Report names offered for the current group, in this order. A cost center gets energy
        /// consumption, energy counters and load-profile graphs, and a standard group gets
        /// recorded-values graphs only. Any other type gets an empty list, and no group gives null.
        /// HandleEnergyManagementReport dispatches by comparing SelectedReport with these same
        /// resource strings.
        /// </summary>
        public List<string> Reports
        {
            get
            {
                if (SelectionGroup != null)
                {
                    List<string> reports = new List<string>();

                    if (SelectionGroup.TypeValue == (int)SelectionGroupType.CostCenter)
                    {
                        reports.Add(Resources.ReportEnergyConsumption);
                    }

                    if (SelectionGroup.TypeValue == (int)SelectionGroupType.CostCenter)
                    {
                        reports.Add(Resources.ReportEnergyCounters);
                    }

                    if (SelectionGroup.TypeValue == (int)SelectionGroupType.CostCenter)
                    {
                        reports.Add(Resources.ReportLoadProfileGraphs);
                    }
                    
                    if (SelectionGroup.TypeValue == (int)SelectionGroupType.Standard)
                    {
                        reports.Add(Resources.ReportRecordedValuesGraphs);
                    }

                    return reports;
                }

                return null;
            }
        }

        /// <summary>
        /// When nothing has been chosen, the getter stores and returns the first report of the
        /// current group, so the first read fixes the default. The stored value is not cleared when
        /// SelectionGroup changes.
        /// </summary>
        public string SelectedReport
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedReport))
                {
                    if (Reports != null)
                    {
                        if (Reports.Count > 0)
                        {
                            _selectedReport = Reports[0];
                        }
                    }
                }

                return _selectedReport;
            }
            set { SetProperty(ref _selectedReport, value); }
        }

        /// <summary>
        /// Exposed as int for binding and cast to the TimePeriodSelection enum in both directions.
        /// </summary>
        public int TimePeriodSelection
        {
            get { return (int)_timePeriodSelection; }
            set
            {
                // SetProperty returns false for an unchanged value, so choosing the same period
                // again neither notifies nor recomputes the range.
                if (!SetProperty(ref _timePeriodSelection, (DraraLix.Common.Helpers.TimePeriodSelection)value)) return;

                OnPropertyChanged(() => CalendarsEnabled);
                RecalculateSelectedTimePeriod();
            }
        }

        /// <summary>
        /// Read-only for the view; only the constructor and RecalculateSelectedTimePeriod write the
        /// field. The consumption and counters reports read it.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
        }

        /// <summary>
        /// Keeps StartDate at or before EndDate by moving EndDate forward. Example: with EndDate at
        /// the end of some day, picking the next day at midnight as StartDate sets EndDate, through
        /// its setter, to that next day at 23:59:59.999.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (!SetProperty(ref _startDate, value)) return;
                if (_endDate < _startDate) EndDate = _startDate;

                RecalculateSelectedTimePeriod();
            }
        }

        public TimeSpan StartTime
        {
            get { return _startTime; }
            set
            {
                if (!SetProperty(ref _startTime, value)) return;

                RecalculateSelectedTimePeriod();
            }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
        }

        /// <summary>
        /// The picked value is padded by 23:59:59.999 so the range covers the whole end day, and
        /// midnight becomes 23:59:59.999 of the same day. The early return compares the raw value
        /// with the padded field, so it matches only when a caller passes an already padded value.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (value.Equals(_endDate)) return;

                _endDate = value.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);
                OnPropertyChanged(() => EndDate);

                // If the new end falls before StartDate, StartDate is moved to the end minus the
                // padding, which is that day's midnight when the picked value was midnight. The
                // StartDate setter then finds EndDate not earlier and does not call back here.
                if (_startDate > _endDate) StartDate = _endDate.AddHours(-23).AddMinutes(-59).AddSeconds(-59).AddMilliseconds(-999);
                RecalculateSelectedTimePeriod();
            }
        }

        public TimeSpan EndTime
        {
            get { return _endTime; }
            set
            {
                if (!SetProperty(ref _endTime, value)) return;
                RecalculateSelectedTimePeriod();
            }
        }

        /// <summary>
        /// Chooses whether preset periods include StartTime and EndTime. It is also stored in
        /// scheduled jobs and passed to the load-profile query.
        /// </summary>
        public bool AdjustTime
        {
            get { return _adjustTime; }
            set
            {
                if (!SetProperty(ref _adjustTime, value)) return;

                RecalculateSelectedTimePeriod();
            }
        }

        /// <summary>
        /// The date pickers apply only to the Custom period; other periods take their dates from
        /// TimePeriodHelper.
        /// </summary>
        public bool CalendarsEnabled
        {
            get { return _timePeriodSelection == DraraLix.Common.Helpers.TimePeriodSelection.Custom; }
        }

        /// <summary>
        /// Plain property without change notification; the view sets it so ExpandAndSelectTreeItems
        /// can focus the control.
        /// </summary>
        public XamDataTreeExtended Tree
        {
            get { return _tree; }
            set { _tree = value; }
        }

        /// <summary>
        /// Routes tree selection. A node whose TreeItem tag is a SelectionGroup acts like a group
        /// click, one tagged with a SelectionGroupSource acts like a source click, and anything
        /// else is ignored. Selecting the same node again does nothing because SetProperty reports
        /// no change.
        /// </summary>
        public XamDataTreeNode SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                if (SetProperty(ref _selectedNode, value))
                {
                    if (_selectedNode == null || _selectedNode.Data == null) return;
                    TreeItem treeItem = _selectedNode.Data as TreeItem;

                    if (treeItem == null || treeItem.Tag == null) return;
                    
                    SelectionGroup selGroup = treeItem.Tag as SelectionGroup;
                    if (selGroup != null)
                    {
                        SelectionGroupClicked(selGroup);
                        return;
                    }

                    SelectionGroupSource selSource = treeItem.Tag as SelectionGroupSource;
                    if (selSource != null) SourceClicked(selSource);
                }
            }
        }

        public DelegateCommand OkCommand
        {
            get { return _okCommand; }
            private set { _okCommand = value; }
        }

        public DelegateCommand ApplyCommand
        {
            get { return _applyCommand; }
            private set { _applyCommand = value; }
        }

        public DelegateCommand CancelCommand
        {
            get { return _cancelCommand; }
            private set { _cancelCommand = value; }
        }

        public DelegateCommand<SelectionGroupType?> AddSelectionGroupCommand
        {
            get { return _addSelectionGroupCommand; }
            private set { _addSelectionGroupCommand = value; }
        }

        public DelegateCommand DeleteSelectionGroupCommand
        {
            get { return _deleteSelectionGroupCommand; }
            private set { _deleteSelectionGroupCommand = value; }
        }

        public DelegateCommand AddAllDevicesCommand
        {
            get { return _addAllDevicesCommand; }
            private set { _addAllDevicesCommand = value; }
        }

        public DelegateCommand<IList> AddDevicesCommand
        {
            get { return _addDevicesCommand; }
            private set { _addDevicesCommand = value; }
        }

        public DelegateCommand<IList> DeleteDevicesCommand
        {
            get { return _deleteDevicesCommand; }
            private set { _deleteDevicesCommand = value; }
        }

        public DelegateCommand DeleteAllDevicesCommand
        {
            get { return _deleteAllDevicesCommand; }
            private set { _deleteAllDevicesCommand = value; }
        }

        public DelegateCommand AddAllChannelsCommand
        {
            get { return _addAllChannelsCommand; }
            private set { _addAllChannelsCommand = value; }
        }

        public DelegateCommand<IList> AddChannelsCommand
        {
            get { return _addChannelsCommand; }
            private set { _addChannelsCommand = value; }
        }

        public DelegateCommand<IList> DeleteChannelsCommand
        {
            get { return _deleteChannelsCommand; }
            private set { _deleteChannelsCommand = value; }
        }

        public DelegateCommand DeleteAllChannelsCommand
        {
            get { return _deleteAllChannelsCommand; }
            private set { _deleteAllChannelsCommand = value; }
        }

        public DelegateCommand<SelectionGroup> SelectionGroupClickedCommand
        {
            get { return _selectionGroupClickedCommand; }
            private set { _selectionGroupClickedCommand = value; }
        }

        public DelegateCommand<SelectionGroupSource> SourceClickedCommand
        {
            get { return _sourceClickedCommand; }
            private set { _sourceClickedCommand = value; }
        }

        public DelegateCommand<SelectionGroup> MenuPrintEnergyUsageCommand
        {
            get { return _menuPrintEnergyUsageCommand; }
            private set { _menuPrintEnergyUsageCommand = value; }
        }

        public DelegateCommand<SelectionGroup> LoadPrintEnergyUsageCommand
        {
            get { return _loadPrintEnergyUsageCommand; }
            private set { _loadPrintEnergyUsageCommand = value; }
        }

        public DelegateCommand<string> HandleEnergyManagementReportCommand
        {
            get { return _handleEnergyManagementReportCommand; }
            private set { _handleEnergyManagementReportCommand = value; }
        }

        /// <summary>
        /// Builds a new root menu item on each call and publishes it. The root has no
        /// CommandParameter, so clicking it reaches SelectionGroupClicked with null, which opens
        /// the first group. It creates WPF elements, which is why the load queues it on the
        /// dispatcher.
        /// </summary>
        private void BuildMenu()
        {
            XamMenuItem selGroupsRootMenu = null;
            Image selGroupsHeaderIcon = null;

            selGroupsRootMenu = new XamMenuItem();
            VisibilityChildConverter.SetParentObject(selGroupsRootMenu, this);

            selGroupsHeaderIcon = new Image();
            selGroupsHeaderIcon.Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Energy;component/Icons/Energy_48x.png", UriKind.Absolute));
            selGroupsRootMenu.Icon = selGroupsHeaderIcon;
            selGroupsRootMenu.Header = Resources.EnergyManagementMenuCaption;
            selGroupsRootMenu.Tag = "Icons/Energy_48x.png";
            selGroupsRootMenu.Command = SelectionGroupClickedCommand;
            selGroupsRootMenu.CommandParameter = null;

            if (this.SelectionGroups != null)
            {
                BuildMenuItems(selGroupsRootMenu, this.SelectionGroups);
            }

            this.MenuItem = selGroupsRootMenu;
            this._ag.GetEvent<EnergyManagementMenuItemsUpdatedEvent>().Publish(null);
        }

        /// <summary>
        /// Adds one item per group, ordered by Id. Each item holds a print-reports entry first and
        /// then one entry per linked source, ordered by source name and labelled "Name (Tag)". A
        /// failure in the source loop leaves the group item with the entries added before it, while
        /// a failure outside the inner blocks skips only that group. Every failure is sent as a
        /// notification and the loop goes on.
        /// </summary>
        private void BuildMenuItems(XamMenuItem menuItem, IList<SelectionGroup> selectionGroups)
        {
            XamMenuItem energycMgtMenu = null;
            XamMenuItem energyMgtSourceMenu = null;
            TextBlock energyMgtSourceMenuHeader = null;
            Exception printReportMenuException = null, sourceMenuException = null, selGroupFolderException = null;
            XamMenuItem energyMgtSourceSGMenu = null;
            TextBlock energyMgtSourceSGMenuHeader = null;

            if (selectionGroups == null || !selectionGroups.Any()) return;

            // populate menu items for energy management selection groups
            foreach (SelectionGroup c in selectionGroups.OrderBy(c => c.Id))
            {
                try
                {
                    energycMgtMenu = new XamMenuItem();
                    TextBlock energycMgtMenuHeader = new TextBlock();
                    energycMgtMenuHeader.Text = c.Id;
                    energycMgtMenu.Header = energycMgtMenuHeader;
                    energycMgtMenu.Tag = "SelectionGroup";
                    energycMgtMenu.Command = SelectionGroupClickedCommand;
                    energycMgtMenu.CommandParameter = c;

                    // add report menu item under selection group menu node
                    try
                    {
                        energyMgtSourceSGMenu = new XamMenuItem();
                        energyMgtSourceSGMenuHeader = new TextBlock();
                        energyMgtSourceSGMenuHeader.Text = Resources.PrintReportsMenuCaption;
                        energyMgtSourceSGMenu.Header = energyMgtSourceSGMenuHeader;
                        energyMgtSourceSGMenu.Command = LoadPrintEnergyUsageCommand;
                        energyMgtSourceSGMenu.CommandParameter = c;
                        energycMgtMenu.Items.Add(energyMgtSourceSGMenu);
                    }
                    catch (Exception ex) { printReportMenuException = ex; MessageSender.SendNotification(_ag, "print report menu", printReportMenuException.Message); }

                    // populate menu items under energy management selection group
                    try
                    {
                        // Each link's Source navigation property is read for sorting and labels,
                        // so a link without a loaded Source ends this group's source list through
                        // the catch below.
                        foreach (SelectionGroupSource s in c.SelectedSources.OrderBy(sgs => sgs.Source.Name))
                        {
                            energyMgtSourceMenu = new XamMenuItem();
                            energyMgtSourceMenuHeader = new TextBlock();
                            energyMgtSourceMenuHeader.Text = String.Concat(s.Source.Name, " (", s.Source.Tag, ")");
                            energyMgtSourceMenu.Header = energyMgtSourceMenuHeader;
                            energyMgtSourceMenu.Tag = "Source";
                            energyMgtSourceMenu.Command = SourceClickedCommand;
                            energyMgtSourceMenu.CommandParameter = s;
                            energycMgtMenu.Items.Add(energyMgtSourceMenu);
                        }
                    }
                    catch (Exception ex) { sourceMenuException = ex; MessageSender.SendNotification(_ag, "source menu", sourceMenuException.Message); }

                    menuItem.Items.Add(energycMgtMenu);
                }
                catch (Exception ex) { selGroupFolderException = ex; MessageSender.SendNotification(_ag, "selection group menu", selGroupFolderException.Message); }
            }
        }

        /// <summary>
        /// Builds the whole tree into a new collection and swaps it into TreeItems with one
        /// assignment, so the view never sees a half-built tree. On failure, TreeItems and
        /// _treeViewIsDirty keep their old values and the exception is reported. Groups are ordered
        /// by Id, but sources stay in the order of SelectedSources, unlike in the menu.
        /// </summary>
        private void BuildTree()
        {
            ObservableCollection<TreeItem> items = null;
            BitmapImage iconPath = null;
            TreeItem treeFolder;
            Exception searchException = null;

            try
            {
                // add tree structure
                items = new ObservableCollection<TreeItem>();

                if (SelectionGroups != null && SelectionGroups.Any())
                {
                    foreach (SelectionGroup selectionGroup in SelectionGroups.OrderBy(sg => sg.Id))
                    {
                        // get icon
                        iconPath = selectionGroup.TypeValue == (int)SelectionGroupType.CostCenter
                            ? new BitmapImage(new Uri("pack://application:,,,/DraraLix.Energy;component/Icons/Chart_Rows3_48x.png", UriKind.Absolute))
                            : new BitmapImage(new Uri("pack://application:,,,/DraraLix.Energy;component/Icons/Chart_Rows_48x.png", UriKind.Absolute));

                        // add selection group node
                        treeFolder = new TreeItem
                        {
                            Image = iconPath,
                            Text = selectionGroup.Id,
                            Tag = selectionGroup,
                            IsExpanded = false,
                            IsSelected = false
                        };

                        // Node labels must match the search strings built in SaveChanges,
                        // SelectionGroupClicked and SourceClicked, since ExpandAndSelectTreeItems
                        // finds nodes by text.
                        this.AddSelectedSourcesToTreeItem(ref treeFolder, selectionGroup);

                        items.Add(treeFolder);
                    }
                }

                this.TreeItems = items;
                _treeViewIsDirty = false;
            }
            catch (Exception ex) { searchException = ex; MessageSender.SendException(_ag, "Search", searchException); }
        }

        /// <summary>
        /// Each child gets Parent set to the group node. FindTreeItem compares Parent.Text with the
        /// group Id to tell apart sources with the same label in different groups, and
        /// ExpandAndSelectTreeItems expands that parent.
        /// </summary>
        private void AddSelectedSourcesToTreeItem(ref TreeItem treeItem, SelectionGroup selectionGroup)
        {
            TreeItem productTag;

            foreach (SelectionGroupSource s in selectionGroup.SelectedSources)
            {
                productTag = new TreeItem();
                productTag.Image = s.Source.Icon;
                productTag.Text = String.Concat(s.Source.Name, " (", s.Source.Tag, ")");
                productTag.Parent = treeItem;
                productTag.Tag = s;
                productTag.IsExpanded = false;
                productTag.IsSelected = false;
                treeItem.Children.Add(productTag);
            }
        }

        /// <summary>
        /// Creates the toolbar collection once and leaves it empty; later calls keep the first
        /// instance, which OnNavigatedTo publishes.
        /// </summary>
        private void BuildToolbar()
        {
            if (this._toolbarItems != null) return;
            this._toolbarItems = new ObservableCollection<XamMenuItem>();
        }

        /// <summary>
        /// The unused parameter gives the method the signature the SourcesChangedEvent subscription
        /// needs.
        /// </summary>
        private void LoadData(Object ignore)
        {
            RunInBackground(LoadDataInBackground);
        }

        /// <summary>
        /// Replaces the context, reloads groups and sources, prunes stale channel links and then
        /// queues the UI rebuild. An exception at any step stops the rest of the load and is
        /// reported.
        /// </summary>
        private void LoadDataInBackground()
        {
            try
            {
                // A new context drops every unsaved change tracked by the old one.
                _dbContext = null;
                _dbContext = new DraraLixDbContext();

                // Assigning new collection instances, rather than refilling the old ones, is what
                // raises the change notifications for the bound views and for AvailableSources.
                SelectionGroups = null;
                // Only topologies and cost centers are loaded; groups of any other type are never
                // shown.
                SelectionGroups = new ObservableCollection<SelectionGroup>(_dbContext.SelectionGroups.Where(sg => sg.TypeValue == (int)SelectionGroupType.Standard || sg.TypeValue == (int)SelectionGroupType.CostCenter));
                Sources = null;
                Sources = new ObservableCollection<Source>(_dbContext.Sources);

                RefreshNeeded = false;
                // Runs before the menu and tree are queued, so they are built from the pruned
                // links. It also commits that pruning at once.
                CheckSelectionGroupChannels();

                // menu, toolbar and tree MUST be built on the DISPATCHER thread
                Application.Current.Dispatcher.BeginInvoke(new Action(BuildMenu));
                // BeginInvoke calls queued at the same dispatcher priority run in the order
                // queued, so the menu is built before the toolbar and the tree.
                Application.Current.Dispatcher.BeginInvoke(new Action(BuildToolbar));
                Application.Current.Dispatcher.BeginInvoke(new Action(BuildTree));
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, Resources.LoadDataFailed, ex);
            }
        }

        /// <summary>
        /// A channel change can invalidate group links, so a full reload runs, which also runs
        /// CheckSelectionGroupChannels again.
        /// </summary>
        private void ChannelsChanged(ChannelsChangedMessage obj)
        {
            LoadData(null);
        }
        
        /// <summary>
        /// Removes group-channel links whose SourceId and ChannelId pair matches no existing
        /// channel, and links of cost centers whose channel is not a cost-center meter, then saves
        /// once. Example: a cost center linked to a channel whose IsCostCenterMeter is false loses
        /// that link, while a standard group keeps it. The loop walks a list copy, so removing
        /// links from the context inside it is allowed.
        /// </summary>
        private void CheckSelectionGroupChannels()
        {
            List<SelectionGroupChannel> selectionGroupChannels;
            List<Channel> allChannels;
            Channel channel;
            Exception getChannelException = null;
            try
            {
                // Include loads each link's SelectionGroup together with the links, so the
                // cost-center type check below can read it.
                selectionGroupChannels = _dbContext.SelectionGroupChannels.Include("SelectionGroup").ToList();
                allChannels = _dbContext.Channels.ToList();

                foreach(SelectionGroupChannel selectionGroupChannel in selectionGroupChannels)
                {
                    channel = allChannels.FirstOrDefault(c => c.SourceId == selectionGroupChannel.SourceId && c.ChannelId == selectionGroupChannel.ChannelId);
                    
                    if (channel == null)
                    {
                        SelectionGroupChannel deleteSelectionGroupChannel = _dbContext.SelectionGroupChannels.Remove(selectionGroupChannel);
                    }
                    else if (!selectionGroupChannel.Channel.IsCostCenterMeter)
                    {
                        // remove stray channel from cost center
                        if (selectionGroupChannel.SelectionGroup.TypeValue == (int)SelectionGroupType.CostCenter)
                        {
                            SelectionGroupChannel deleteSelectionGroupChannel = _dbContext.SelectionGroupChannels.Remove(selectionGroupChannel);
                        }
                    }
                }

                // Commits the pruning together with anything else the new context already tracks,
                // and clears _dataIsDirty without raising CanExecuteChanged on ApplyCommand.
                int res = _dbContext.SaveChanges();
                _dataIsDirty = false;
            }
            catch (Exception ex)
            {
                getChannelException = ex;
                MessageSender.SendException(_ag, Resources.CheckSelectionGroupChannelsFailed, getChannelException);
            }
        }
        
        /// <summary>
        /// Saves and, only when SaveChanges reports success (which includes having nothing to
        /// save), clears the selection and navigates home. After a failed save the user stays on
        /// the screen, with the error already reported.
        /// </summary>
        private void Ok()
        {
            Exception ex = null;
            
            try
            {
                if (SaveChanges())
                {
                    SelectionGroup = null;
                    Source = null;
                    Channel = null;
                    _rg.RequestNavigate("MainRegion", "HomeView");
                }
            }
            catch (Exception exc) { ex = exc; MessageSender.SendException(_ag, Resources.OkFailed, ex); }
        }

        /// <summary>
        /// Apply handler; the result of SaveChanges is not needed because errors are reported
        /// inside it.
        /// </summary>
        private void Save()
        {
            SaveChanges();
        }

        /// <summary>
        /// Returns false only when saving throws; with no pending changes it does nothing and
        /// returns true. After a save with _treeViewIsDirty set, it rebuilds the menu and tree and
        /// reselects the current source under its group, or else the current group.
        /// </summary>
        private bool SaveChanges()
        {
            bool changed = false;
            Exception saveException = null;

            try
            {
                changed = _dbContext.HasChanges;

                if (changed)
                {
                    // The handlers are unhooked during the save so any property notification
                    // raised while the context saves cannot set _dataIsDirty again right after it
                    // is cleared.
                    if (_selectionGroup != null) _selectionGroup.PropertyChanged -= SelectionGroup_PropertyChanged;
                    if (_source != null) _source.PropertyChanged -= _source_PropertyChanged;
                    if (_channel != null) _channel.PropertyChanged -= _channel_PropertyChanged;
                    int res = _dbContext.SaveChanges();
                    _dataIsDirty = false;
                    ApplyCommand.RaiseCanExecuteChanged();
                    if (_selectionGroup != null) _selectionGroup.PropertyChanged += SelectionGroup_PropertyChanged;
                    if (_source != null) _source.PropertyChanged += _source_PropertyChanged;
                    if (_channel != null) _channel.PropertyChanged += _channel_PropertyChanged;

                    if (_treeViewIsDirty)
                    {
                        this.BuildMenu();
                        this.BuildTree();

                        // A group node is searched with an empty parent string, which FindTreeItem
                        // accepts for root nodes. A source is searched by its "Name (Tag)" label
                        // under the current group's Id, which needs SelectionGroup to be set.
                        if (this.Source == null)
                        {
                            if (this.SelectionGroup != null) ExpandAndSelectTreeItems(this.SelectionGroup.Id, "");
                        }
                        else ExpandAndSelectTreeItems(String.Concat(this.Source.Name, " (", this.Source.Tag, ")"), this.SelectionGroup.Id);
                    }
                }
            }
            catch(Exception ex)
            {
                saveException = ex;
                MessageSender.SendException(_ag, Resources.SaveFailed, saveException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Discards edits by replacing the context, then queues a reload, clears the selection and
        /// navigates home. The reload also rebuilds the menu and tree from the database.
        /// </summary>
        private void Cancel()
        {
            Exception ex = null;

            try
            {
                _dbContext = null;
                _dbContext = new DraraLixDbContext();

                LoadData(null);
                SelectionGroup = null;
                Source = null;
                Channel = null;

                _rg.RequestNavigate("MainRegion", "HomeView");
            }
            catch (Exception exc) { ex = exc; MessageSender.SendException(_ag, Resources.CancelFailed, ex); }
        }

        /// <summary>
        /// Links each entry of Sources to the current group, without the cost-center filter that
        /// AvailableSources applies. A group must be selected, since its Id and SelectedSources are
        /// read.
        /// </summary>
        private void AddAllDevices()
        {
            SelectionGroupSource selSource = null;

            foreach (Source source in Sources)
            {
                selSource = new SelectionGroupSource
                {
                    SelectionGroupId = this.SelectionGroup.Id,
                    SourceId = source.Id,
                    Source = source
                };
                this.SelectionGroup.SelectedSources.Add(selSource);
            }

            _treeViewIsDirty = true;
            OnPropertyChanged(() => AvailableSources);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The list holds Source items from the available list. Each becomes a SelectionGroupSource
        /// link with both the id and the Source object set, so labels can read Source.Name at once.
        /// The dirty flag and Apply are updated even when the list is empty, but the tree is
        /// flagged only when something was passed.
        /// </summary>
        private void AddDevices(IList devices)
        {
            Source source = null;
            SelectionGroupSource selSource = null;

            if (devices != null && devices.Count > 0)
            {
                _treeViewIsDirty = true;

                foreach (object o in devices)
                {
                    if ((source = (Source)o) != null)
                    {
                        selSource = new SelectionGroupSource
                        {
                            SelectionGroupId = this.SelectionGroup.Id,
                            SourceId = source.Id,
                            Source = source
                        };
                        this.SelectionGroup.SelectedSources.Add(selSource);
                    }
                }
            }

            OnPropertyChanged(() => AvailableSources);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Here the list holds SelectionGroupSource links. For each, every group channel with the
        /// same SourceId is removed before the source link, so no channel stays linked for a source
        /// that has left the group.
        /// </summary>
        private void DeleteDevices(IList devices)
        {
            List<SelectionGroupChannel> channelsToRemove;

            if (devices != null && devices.Count > 0)
            {
                _treeViewIsDirty = true;

                // the selected devices shrink while their sources are removed from the group
                while (devices.Count > 0)
                {
                    SelectionGroupSource selSource = (SelectionGroupSource)devices[0];

                    if (selSource != null)
                    {
                        channelsToRemove = SelectionGroup.SelectedChannels.Where(c => c.SourceId == selSource.SourceId).ToList();

                        foreach (SelectionGroupChannel channel in channelsToRemove)
                        {
                            bool success = SelectionGroup.SelectedChannels.Remove(channel);
                        }

                        this.SelectionGroup.SelectedSources.Remove(selSource);
                    }
                }
            }

            OnPropertyChanged(() => AvailableSources);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Channels and sources of the current group are cleared together; a group must be
        /// selected.
        /// </summary>
        private void DeleteAllDevices()
        {
            _treeViewIsDirty = true;

            SelectionGroup.SelectedChannels.Clear();
            SelectionGroup.SelectedSources.Clear();

            OnPropertyChanged(() => AvailableSources);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }
        
        /// <summary>
        /// Adds every channel of the current Source that is still available, keeping the
        /// cost-center filter. AvailableChannels is null without a group or source, so both must be
        /// set. Adding during the loop is allowed because the query enumerates the Source's channel
        /// collection, not SelectedChannels.
        /// </summary>
        private void AddAllChannels()
        {
            foreach (Channel c in AvailableChannels)
            {
                this.SelectionGroup.SelectedChannels.Add(new SelectionGroupChannel
                {
                    SelectionGroupId = this.SelectionGroup.Id,
                    SourceId = c.SourceId,
                    ChannelId = c.ChannelId,
                    Channel = c
                });
            }

            // Both channel lists are derived views, so they are refreshed by hand after every
            // change to the group's channels.
            OnPropertyChanged(() => AvailableChannels);
            OnPropertyChanged(() => SelectedChannels);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Items must be Channel objects, since Cast throws on anything else; null items are
        /// skipped. Each becomes a link carrying the channel's SourceId and ChannelId pair.
        /// </summary>
        private void AddChannels(IList channels)
        {
            if (channels != null)
            {
                if (channels.Count > 0)
                {
                    foreach (Channel c in channels.Cast<Channel>().Where(c => c != null))
                    {
                        this.SelectionGroup.SelectedChannels.Add(new SelectionGroupChannel
                        {
                            SelectionGroupId = this.SelectionGroup.Id,
                            SourceId = c.SourceId,
                            ChannelId = c.ChannelId,
                            Channel = c
                        });
                    }
                }
            }

            OnPropertyChanged(() => AvailableChannels);
            OnPropertyChanged(() => SelectedChannels);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Any exception, such as an item that is not a Channel, is reported. Removals done before
        /// it stay in place, and the refresh and dirty marking below are then skipped.
        /// </summary>
        private void DeleteChannels(IList channels)
        {
            Exception ex = null;
            try
            {
                if (channels != null)
                {
                    if (channels.Count > 0)
                    {
                        for (int i = 0; i < channels.Count; i++)
                        {
                            // Each item is matched by its SourceId and ChannelId pair, and an item
                            // not in the group is ignored.
                            SelectionGroupChannel selectionGroupChannel = SelectionGroup.SelectedChannels.FirstOrDefault(c => c.SourceId == ((Channel)channels[i]).SourceId && c.ChannelId == ((Channel)channels[i]).ChannelId);
                            if (selectionGroupChannel != null)
                            {
                                bool success = SelectionGroup.SelectedChannels.Remove(selectionGroupChannel);
                            }
                        }
                    }
                }

                OnPropertyChanged(() => AvailableChannels);
                OnPropertyChanged(() => SelectedChannels);
                _dataIsDirty = true;
                ApplyCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exc) { ex = exc; MessageSender.SendException(_ag, Resources.EnergyManagement, ex); }
        }

        /// <summary>
        /// Removes the current Source's channels from the group and leaves those of other sources.
        /// Without a group or source, SelectedChannels is null and only the refresh and dirty
        /// marking run.
        /// </summary>
        private void DeleteAllChannels()
        {
            List<Channel> channelsToRemove;

            if (this.SelectedChannels != null)
            {
                if (this.SelectedChannels.Any())
                {
                    // Only channels of the current Source are removed, and this reads
                    // Source.SourceId, so a source must be selected.
                    channelsToRemove = this.SelectedChannels.Where(c => c.SourceId == Source.Id).ToList();

                    foreach (Channel channel in channelsToRemove)
                    {
                        // SelectedChannels yields Channel objects, so each is mapped back to its
                        // link by the SourceId and ChannelId pair before removal.
                        SelectionGroupChannel selectionGroupChannel = SelectionGroup.SelectedChannels.FirstOrDefault(c => c.SourceId == channel.SourceId && c.ChannelId == channel.ChannelId);
                        if (selectionGroupChannel != null)
                        {
                            bool success = SelectionGroup.SelectedChannels.Remove(selectionGroupChannel);
                        }
                    }
                }
            }

            OnPropertyChanged(() => AvailableChannels);
            OnPropertyChanged(() => SelectedChannels);
            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Creates a group of the given type, adds it to both the list and the context and selects
        /// it; nothing is saved until Apply or OK. A null type does nothing. The default Id counts
        /// the groups already loaded: with three groups, a new standard group is named "New
        /// topology 4" and a cost center "New cost center 4".
        /// </summary>
        private void AddSelectionGroup(SelectionGroupType? type)
        {
            SelectionGroup newSelectionGroup = null;
            Exception addExc = null;

            try
            {
                if (!type.HasValue) return;

                _rg.RequestNavigate("MainRegion", "EnergyManagementView");
                _rg.RequestNavigate("EnergyManagementDetailRegion", "SelectionGroupView");

                // ADD NEW SELECTION GROUP
                newSelectionGroup = new SelectionGroup();
                newSelectionGroup.Id = type == SelectionGroupType.Standard
                    ? string.Format("New topology {0}", SelectionGroups.Count + 1)
                    : string.Format("New cost center {0}", SelectionGroups.Count + 1);
                newSelectionGroup.Description = type == SelectionGroupType.Standard
                    ? Resources.NewTopologyDescription
                    : Resources.NewCostCenterDescription;
                newSelectionGroup.Type = type.Value;

                // Adding to the context as well as to SelectionGroups makes the next SaveChanges
                // insert the group, and the tree flag set below makes that save add its node.
                SelectionGroups.Add(newSelectionGroup);
                _dbContext.SelectionGroups.Add(newSelectionGroup);
                SelectionGroup = newSelectionGroup;

                _dataIsDirty = true;
                ApplyCommand.RaiseCanExecuteChanged();

                _treeViewIsDirty = true;
            }
            catch (Exception ex) { addExc = ex; MessageSender.SendException(_ag, Resources.AddSelectionGroupFailed, addExc); }
        }

        /// <summary>
        /// Only asks for confirmation; the deletion happens in ConfirmationMessageResult when the
        /// answer arrives.
        /// </summary>
        private void DeleteSelectionGroup()
        {
            ConfirmationMessage msg = null;

            msg = new ConfirmationMessage(ConfirmationMessageResult);
            msg.Message = Resources.ConfirmDeleteSelectionGroup;
            msg.Title = Resources.ConfirmDeleteSelectionGroupCaption;
            _ag.GetEvent<ConfirmationRequestEvent>().Publish(msg);
        }

        /// <summary>
        /// Acts only on Yes. It removes the current group from the list and the context and saves
        /// at once, so any other pending edit is committed in the same save. The tree flag makes
        /// that save rebuild the menu and tree without the group.
        /// </summary>
        private void ConfirmationMessageResult(System.Windows.Forms.DialogResult result)
        {
            if (result != System.Windows.Forms.DialogResult.Yes) return;

            // Unhooking first keeps the removal and the save from firing the edit handlers on
            // objects that are being discarded.
            if (_selectionGroup != null) _selectionGroup.PropertyChanged -= SelectionGroup_PropertyChanged;
            if (_source != null) _source.PropertyChanged -= _source_PropertyChanged;
            if (_channel != null) _channel.PropertyChanged -= _channel_PropertyChanged;

            SelectionGroups.Remove(SelectionGroup);
            _dbContext.SelectionGroups.Remove(SelectionGroup);
            SelectionGroup = null;
            _treeViewIsDirty = true;
            SaveChanges();
            OnPropertyChanged(() => SelectionGroups);
        }

        /// <summary>
        /// Entry point from the menu, the tree and ShowEnergyManagementEvent. A null group falls
        /// back to the first group in load order, and with no groups the screen opens with nothing
        /// selected. Source is cleared so the group view is shown, and the group's root node is
        /// selected in the tree.
        /// </summary>
        private void SelectionGroupClicked(SelectionGroup selectionGroup)
        {
            if (selectionGroup == null)
            {
                if (SelectionGroups != null && SelectionGroups.Any()) selectionGroup = SelectionGroups[0];
            }

            SelectionGroup = selectionGroup;
            Source = null;
            _rg.RequestNavigate("MainRegion", "EnergyManagementView");
            _rg.RequestNavigate("EnergyManagementDetailRegion", "SelectionGroupView");

            if (selectionGroup != null) ExpandAndSelectTreeItems(selectionGroup.Id, "");
        }

        /// <summary>
        /// Takes the group and source from the link's navigation properties, shows the source
        /// editor and selects the source node under its group. The search label must match the one
        /// built by AddSelectedSourcesToTreeItem.
        /// </summary>
        private void SourceClicked(SelectionGroupSource selSource)
        {
            SelectionGroup = selSource.SelectionGroup;
            Source = selSource.Source;
            _rg.RequestNavigate("MainRegion", "EnergyManagementView");
            _rg.RequestNavigate("EnergyManagementDetailRegion", "SelectionGroupSourceView");

            ExpandAndSelectTreeItems(String.Concat(selSource.Source.Name, " (", selSource.Source.Tag, ")"), SelectionGroup.Id);
        }

        /// <summary>
        /// Collapses and unselects the whole tree, then selects the found node, expands it if it is
        /// a group node and expands its parent, so one branch is left open. Nothing changes when no
        /// node matches, for example before the first BuildTree has run.
        /// </summary>
        private void ExpandAndSelectTreeItems(string searchString, string parentString)
        {
            TreeItem treeItemFound;
            SelectionGroup selectionGroup;

            treeItemFound = this.FindTreeItem(this.TreeItems, searchString, parentString);

            if (treeItemFound != null)
            {
                this.CollapseAndUnselectTree(this.TreeItems);

                treeItemFound.IsSelected = true;

                selectionGroup = treeItemFound.Tag as SelectionGroup;
                if (selectionGroup != null) treeItemFound.IsExpanded = true;

                if (treeItemFound.Parent != null) treeItemFound.Parent.IsExpanded = true;

                Tree.Focus();
            }
        }

        /// <summary>
        /// Depth-first search that returns the first node whose text matches. A root node matches
        /// whatever parentString is, a child only when its parent's text equals parentString.
        /// Example: with "Pump (P1)" under the groups "Hall" and "Office", searching with parent
        /// "Office" skips the first and returns the second. A null list or an empty search string
        /// returns null.
        /// </summary>
        private TreeItem FindTreeItem(ObservableCollection<TreeItem> treeItems, string searchString, string parentString)
        {
            TreeItem treeItemFound;

            if (treeItems == null || string.IsNullOrEmpty(searchString)) return null;

            foreach (TreeItem t in treeItems)
            {
                if (string.Equals(t.Text, searchString))
                {
                    if (t.Parent == null || string.Equals(t.Parent.Text, parentString))
                    {
                        return t;
                    }
                }

                treeItemFound = FindTreeItem(t.Children, searchString, parentString);
                if (treeItemFound != null) return treeItemFound;
            }

            return null;
        }

        /// <summary>
        /// Clears selection and expansion on every node, recursing through each node's Children.
        /// </summary>
        private void CollapseAndUnselectTree(ObservableCollection<TreeItem> treeItems)
        {
            foreach (TreeItem t in treeItems)
            {
                t.IsSelected = false;
                t.IsExpanded = false;

                CollapseAndUnselectTree(t.Children);
            }
        }

        /// <summary>
        /// Shared by the menu and the print entry under each group. It sets the group whose
        /// channels HandleEnergyManagementReport will use, clears Source and opens the reports
        /// view.
        /// </summary>
        private void LoadPrintEnergyManagementReports(SelectionGroup selectionGroup)
        {
            this.SelectionGroup = selectionGroup;
            this.Source = null;
            _rg.RequestNavigate("MainRegion", "EnergyManagementReportsView");
        }

        /// <summary>
        /// Checks that a group with channels is selected, joins the channel tags into one list,
        /// encodes it with Tools.String2Base64 and hands it, with the action, to the runner for
        /// SelectedReport. A SelectedReport matching none of the four names does nothing.
        /// </summary>
        private void HandleEnergyManagementReport(string action)
        {
            StringBuilder taglist = null;
            Channel ch = null;

            if (this.SelectionGroup == null)
            {
                MessageSender.SendNotification(_ag, Resources.EnergyManagement, Resources.NoSelectionGroupSelected);
                return;
            }

            if (this.SelectionGroup.SelectedChannels.Count == 0)
            {
                MessageSender.SendNotification(_ag, Resources.EnergyManagement, Resources.NoChannelsSelected);
                return;
            }

            taglist = new StringBuilder();

            // Tag names are taken from the channel list of the group channel's source, matched by
            // ChannelId only. Channels not found there are skipped silently.
            foreach (SelectionGroupChannel selChannel in this.SelectionGroup.SelectedChannels)
            {
                ch = selChannel.Source.Channels.FirstOrDefault(c => c.ChannelId == selChannel.ChannelId);
                if (ch != null)
                {
                    taglist.Append(string.Format("{0}, ", ch.Tag));
                }
            }

            // The list can still be empty when no selected link finds its channel, so the check is
            // repeated after building it.
            if (taglist.Length == 0)
            {
                MessageSender.SendNotification(_ag, Resources.EnergyManagement, Resources.NoChannelsSelected);
                return;
            }

            // Overwrites the comma of the trailing ", " with a space: "A, B, " becomes "A, B ".
            taglist[taglist.Length - 2] = ' ';

            // Compared with the same resource strings that Reports used to build the list.
            if (string.Equals(this.SelectedReport, Resources.ReportEnergyConsumption))
            {
                HandleEnergyConsumptionReport(action, Tools.String2Base64(taglist.ToString()));
                return;
            }
            if (string.Equals(this.SelectedReport, Resources.ReportEnergyCounters))
            {
                HandleEnergyCountersReport(action, Tools.String2Base64(taglist.ToString()));
                return;
            }
            if (string.Equals(this.SelectedReport, Resources.ReportRecordedValuesGraphs))
            {
                HandleRecordedValuesGraphsReport(action, Tools.String2Base64(taglist.ToString()));
                return;
            }
            if (string.Equals(this.SelectedReport, Resources.ReportLoadProfileGraphs))
            {
                HandleLoadProfileGraphsReport(action, Tools.String2Base64(taglist.ToString()));
            }
        }

        /// <summary>
        /// The query and the job building run through RunInBackground; results return to the UI
        /// through the dispatcher in PrintReport and ScheduleReport.
        /// </summary>
        private void HandleEnergyConsumptionReport(string action, string taglist)
        {
            RunInBackground(() => RunConsumptionReport(action, taglist));
        }

        /// <summary>
        /// For "PrintPreview" it fetches the data for the group over StartDateTime to EndDateTime
        /// and shows a preview unless an error message came back. For "Schedule" it builds and
        /// queues a report job. Any other action value does nothing.
        /// </summary>
        private void RunConsumptionReport(string action, string taglist)
        {
            string errorMesg = "";

            // The same dictionary is passed to the preview and serialized into a scheduled job,
            // with the range start and end stored under these keys.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("b_AdjustTime", this.StartDateTime);
            parameters.Add("nrtrendLogPeriodMinutes", this.EndDateTime);

            switch (action)
            {
                case "PrintPreview":
                    DataSet dataSetEnergyConsumption = ReportsHandler.PrintEnergyConsumptionReport(this.SelectionGroup.Id, this.StartDateTime, this.EndDateTime, taglist, ref errorMesg);
                    if (string.IsNullOrEmpty(errorMesg)) PrintReport("ReportNameEnergyUsage", dataSetEnergyConsumption, "_TableListEnergyUsage", parameters);
                    break;

                case "Schedule":
                    // A new Guid is appended to each job identity, so scheduling the same report
                    // again gives a distinct name. StoreDurably(false) lets Quartz delete the job
                    // once no trigger refers to it.
                    IJobDetail job = JobBuilder.Create<ReportJob>()
                        .WithIdentity(string.Format("EnergyConsumptionMailJob{0}", Guid.NewGuid()), ReportJob.JobGroup)
                        .StoreDurably(false)
                        .Build();

                    JobDataMap ddm = job.JobDataMap;
                    ddm.Put("JobType", "ReportNameEnergyUsage");
                    ddm.Put("BuildDataFunction", "buildPSBCReportDataSet");
                    ddm.Put("FileName", "EnergyConsumption");
                    ddm.Put("DataSetName", "_TableListEnergyUsage");
                    ddm.Put("TimePeriodSelection", this.TimePeriodSelection);
                    ddm.Put("AdjustTime", this.AdjustTime);
                    ddm.Put("SelectionGroupId", this.SelectionGroup.Id);

                    // Dates are stored as whole-day offsets from the moment of scheduling, and
                    // TimeSpan.Days truncates toward zero. Example at 10:00: a StartDate at
                    // midnight seven days back is -7 days 10 hours away, stored as -7, while an
                    // EndDate at 23:59:59.999 today is 13:59:59.999 ahead, stored as 0.
                    TimeSpan offsetstart = this.StartDate - DateTime.Now;
                    ddm.Put("StartDate", offsetstart.Days);
                    TimeSpan offsetend = this.EndDate - DateTime.Now;
                    // For an end in the past one more day is subtracted. An EndDate at yesterday's
                    // 23:59:59.999 is 10:00:00.001 behind 10:00, whose Days is 0, so -1 is stored.
                    if (this.EndDate > DateTime.Now)
                    {
                        ddm.Put("EndDate", offsetend.Days);
                    }
                    else
                    {
                        ddm.Put("EndDate", offsetend.Days - 1);
                    }

                    ddm.Put("StartTime", this.StartTime);
                    ddm.Put("EndTime", this.EndTime);
                    ddm.Put("ScheduleDate", DateTime.Now);
                    ddm.Put("TagList", taglist);
                    ddm.Put("Parameters", ReportJob.SerializeReportParameters(parameters));

                    ScheduleReport(job);
                    break;
            }

            // The error is raised through the dispatcher because this method runs in the
            // background.
            if (!string.IsNullOrEmpty(errorMesg))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageSender.SendErrorMessage(_ag, Resources.EnergyManagement, errorMesg)));
            }
        }

        private void HandleEnergyCountersReport(string action, string taglist)
        {
            RunInBackground(() => RunCountersReport(action, taglist));
        }

        /// <summary>
        /// Same flow as RunConsumptionReport, with the counters query and job settings; the preview
        /// reuses the _TableListEnergyUsage table name.
        /// </summary>
        private void RunCountersReport(string action, string taglist)
        {
            string errorMesg = "";

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("b_AdjustTime", this.StartDateTime);
            parameters.Add("nrtrendLogPeriodMinutes", this.EndDateTime);

            switch (action)
            {
                case "PrintPreview":
                    DataSet dataSetEnergyCounters = ReportsHandler.PrintEnergyCountersReport(this.SelectionGroup.Id, this.StartDateTime, this.EndDateTime, taglist, ref errorMesg);
                    if (string.IsNullOrEmpty(errorMesg)) PrintReport("ReportNameEnergyCounters", dataSetEnergyCounters, "_TableListEnergyUsage", parameters);
                    break;

                case "Schedule":
                    IJobDetail job = JobBuilder.Create<ReportJob>()
                        .WithIdentity(string.Format("EnergyCountersMailJob{0}", Guid.NewGuid()), ReportJob.JobGroup)
                        .StoreDurably(false)
                        .Build();
                    
                    JobDataMap ddm = job.JobDataMap;
                    ddm.Put("JobType", "ReportNameEnergyCounters");
                    ddm.Put("BuildDataFunction", "buildPSBC2ReportDataSet");
                    ddm.Put("FileName", "EnergyCounters");
                    ddm.Put("DataSetName", "_TableListEnergyUsage");
                    ddm.Put("TimePeriodSelection", this.TimePeriodSelection);
                    ddm.Put("AdjustTime", this.AdjustTime);
                    ddm.Put("SelectionGroupId", this.SelectionGroup.Id);
                    
                    // Same whole-day offset rule as the consumption job, including the extra day
                    // subtracted for an end in the past.
                    TimeSpan offsetstart = this.StartDate - DateTime.Now;
                    ddm.Put("StartDate", offsetstart.Days);
                    TimeSpan offsetend = this.EndDate - DateTime.Now;
                    if (this.EndDate > DateTime.Now)
                    {
                        ddm.Put("EndDate", offsetend.Days);
                    }
                    else
                    {
                        ddm.Put("EndDate", offsetend.Days - 1);
                    }

                    ddm.Put("StartTime", this.StartTime);
                    ddm.Put("EndTime", this.EndTime);
                    ddm.Put("ScheduleDate", DateTime.Now);
                    ddm.Put("TagList", taglist);
                    ddm.Put("Parameters", ReportJob.SerializeReportParameters(parameters));

                    ScheduleReport(job);
                    break;
            }

            if (!string.IsNullOrEmpty(errorMesg))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageSender.SendErrorMessage(_ag, Resources.EnergyManagement, errorMesg)));
            }
        }

        private void HandleRecordedValuesGraphsReport(string action, string taglist)
        {
            RunInBackground(() => RunRecordedValuesGraphsReport(action, taglist));
        }

        /// <summary>
        /// Unlike the consumption and counters reports, this rebuilds the range from the pickers
        /// and times instead of reading StartDateTime and EndDateTime, and its query does not take
        /// the group's Id.
        /// </summary>
        private void RunRecordedValuesGraphsReport(string action, string taglist)
        {
            string errorMesg = "";

            // The date is formatted without its time part and joined with the time to whole
            // seconds before parsing, so milliseconds are dropped. Example: the end day with the
            // default EndTime 23:59:59.999 becomes 23:59:59 of that day.
            DateTime startDateTime = DateTime.Parse(string.Format("{0} {1}:{2}:{3}", this.StartDate.ToString("yyyy-MM-dd"), this.StartTime.Hours.ToString("00"), this.StartTime.Minutes.ToString("00"), this.StartTime.Seconds.ToString("00")));
            DateTime endDateTime = DateTime.Parse(string.Format("{0} {1}:{2}:{3}", this.EndDate.ToString("yyyy-MM-dd"), this.EndTime.Hours.ToString("00"), this.EndTime.Minutes.ToString("00"), this.EndTime.Seconds.ToString("00")));

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("b_AdjustTime", startDateTime);
            parameters.Add("nrtrendLogPeriodMinutes", endDateTime);

            switch (action)
            {
                case "PrintPreview":
                    // The fourth argument is fixed to true here, while the load-profile query
                    // passes AdjustTime.
                    DataSet dataSetRecordedValues = ReportsHandler.PrintRecordedValuesGraphsReport(startDateTime, endDateTime, taglist, true, ref errorMesg);
                    if (string.IsNullOrEmpty(errorMesg)) PrintReport("ReportNameRecordedValuesGraphs", dataSetRecordedValues, "DATATABLE", parameters);
                    break;

                case "Schedule":
                    IJobDetail job = JobBuilder.Create<ReportJob>()
                        .WithIdentity(string.Format("RecordedValuesGraphsMailJob{0}", Guid.NewGuid()), ReportJob.JobGroup)
                        .StoreDurably(false)
                        .Build();

                    // This job carries no SelectionGroupId, in line with the query above, which
                    // does not take the group.
                    JobDataMap ddm = job.JobDataMap;
                    ddm.Put("JobType", "ReportNameRecordedValuesGraphs");
                    ddm.Put("BuildDataFunction", "buildVoltageImbReportDataSet");
                    ddm.Put("FileName", "RecordedValuesGraphs");
                    ddm.Put("DataSetName", "DATATABLE");
                    ddm.Put("TimePeriodSelection", this.TimePeriodSelection);
                    ddm.Put("AdjustTime", this.AdjustTime);

                    TimeSpan offsetstart = this.StartDate - DateTime.Now;
                    ddm.Put("StartDate", offsetstart.Days);
                    TimeSpan offsetend = this.EndDate - DateTime.Now;
                    if (this.EndDate > DateTime.Now)
                    {
                        ddm.Put("EndDate", offsetend.Days);
                    }
                    else
                    {
                        ddm.Put("EndDate", offsetend.Days - 1);
                    }

                    ddm.Put("StartTime", this.StartTime);
                    ddm.Put("EndTime", this.EndTime);
                    ddm.Put("ScheduleDate", DateTime.Now);
                    ddm.Put("TagList", taglist);
                    ddm.Put("Parameters", ReportJob.SerializeReportParameters(parameters));

                    ScheduleReport(job);
                    break;
            }

            // Unlike the consumption and counters runners, the error is sent directly from the
            // background thread, not through the dispatcher.
            if (!string.IsNullOrEmpty(errorMesg)) MessageSender.SendErrorMessage(_ag, Resources.EnergyManagement, errorMesg);
        }

        private void HandleLoadProfileGraphsReport(string action, string taglist)
        {
            RunInBackground(() => RunLoadProfileGraphsReport(action, taglist));
        }

        /// <summary>
        /// Same flow as RunRecordedValuesGraphsReport, except that AdjustTime is passed to the
        /// query.
        /// </summary>
        private void RunLoadProfileGraphsReport(string action, string taglist)
        {
            string errorMesg = "";

            // Same date and time rebuild as in the recorded-values report, dropping milliseconds.
            DateTime startDateTime = DateTime.Parse(string.Format("{0} {1}:{2}:{3}", this.StartDate.ToString("yyyy-MM-dd"), this.StartTime.Hours.ToString("00"), this.StartTime.Minutes.ToString("00"), this.StartTime.Seconds.ToString("00")));
            DateTime endDateTime = DateTime.Parse(string.Format("{0} {1}:{2}:{3}", this.EndDate.ToString("yyyy-MM-dd"), this.EndTime.Hours.ToString("00"), this.EndTime.Minutes.ToString("00"), this.EndTime.Seconds.ToString("00")));

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("b_AdjustTime", startDateTime);
            parameters.Add("nrtrendLogPeriodMinutes", endDateTime);

            switch (action)
            {
                case "PrintPreview":
                    DataSet dataSetLoadProfile = ReportsHandler.PrintLoadProfileGraphsReport(startDateTime, endDateTime, taglist, this.AdjustTime, ref errorMesg);
                    if (string.IsNullOrEmpty(errorMesg)) PrintReport("ReportNameLoadProfileGraphs", dataSetLoadProfile, "DATATABLE", parameters);
                    break;

                case "Schedule":
                    IJobDetail job = JobBuilder.Create<ReportJob>()
                        .WithIdentity(string.Format("LoadProfileGraphsMailJob{0}", Guid.NewGuid()), ReportJob.JobGroup)
                        .StoreDurably(false)
                        .Build();

                    JobDataMap ddm = job.JobDataMap;
                    ddm.Put("JobType", "ReportNameLoadProfileGraphs");
                    ddm.Put("BuildDataFunction", "buildFrequencyReportDataSet");
                    ddm.Put("FileName", "LoadProfileGraphs");
                    ddm.Put("DataSetName", "DATATABLE");
                    ddm.Put("TimePeriodSelection", this.TimePeriodSelection);
                    ddm.Put("AdjustTime", this.AdjustTime);

                    // Same whole-day offset rule as the other jobs.
                    TimeSpan offsetstart = this.StartDate - DateTime.Now;
                    ddm.Put("StartDate", offsetstart.Days);
                    TimeSpan offsetend = this.EndDate - DateTime.Now;
                    if (this.EndDate > DateTime.Now)
                    {
                        ddm.Put("EndDate", offsetend.Days);
                    }
                    else
                    {
                        ddm.Put("EndDate", offsetend.Days - 1);
                    }

                    ddm.Put("StartTime", this.StartTime);
                    ddm.Put("EndTime", this.EndTime);
                    ddm.Put("ScheduleDate", DateTime.Now);
                    ddm.Put("TagList", taglist);
                    ddm.Put("Parameters", ReportJob.SerializeReportParameters(parameters));

                    ScheduleReport(job);
                    break;
            }

            if (!string.IsNullOrEmpty(errorMesg)) MessageSender.SendErrorMessage(_ag, Resources.EnergyManagement, errorMesg);
        }
        
        /// <summary>
        /// Publishes the preview request through the dispatcher, since the runners call this from
        /// background threads; the data set and parameters are handed over as they are.
        /// </summary>
        private void PrintReport(string reportName, DataSet dataSet, string tableNames, Dictionary<string, object> parameters)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
            {
                _ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage(reportName, dataSet, tableNames, parameters));
            }
            ));
        }

        /// <summary>
        /// Hands the built job to ScheduleJobEvent subscribers through the dispatcher. This view
        /// model only describes the job in its JobDataMap.
        /// </summary>
        private void ScheduleReport(IJobDetail job)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
            {
                _ag.GetEvent<ScheduleJobEvent>().Publish(new ScheduleJobMessage(job));
            }
            ));
        }
        
        /// <summary>
        /// Same dispatcher hand-off as PrintReport, for the report designer event, with a report
        /// version added.
        /// </summary>
        private void DesignReport(string reportName, string reportVersion, DataSet dataSet, string tableNames, Dictionary<string, object> parameters)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
            {
                _ag.GetEvent<ShowReportDesignEvent>().Publish(new ShowReportDesignMessage(reportName, reportVersion, dataSet, tableNames, parameters));
            }
            ));
        }

        /// <summary>
        /// For a preset period, TimePeriodHelper fills StartDateTime and EndDateTime, taking
        /// StartTime and EndTime into account only when AdjustTime is set. It then overwrites the
        /// picker fields with the plain date range, writing them directly and bypassing the
        /// StartDate and EndDate setters and their padding. For Custom, the picker dates are
        /// combined with the times.
        /// </summary>
        private void RecalculateSelectedTimePeriod()
        {
            if (_timePeriodSelection != DraraLix.Common.Helpers.TimePeriodSelection.Custom)
            {
                bool success;
                if (this.AdjustTime)
                {
                    success = TimePeriodHelper.TimePeriodSelectionToDateTimeRange(_timePeriodSelection, this.StartTime, this.EndTime, out _startDateTime, out _endDateTime);
                }
                else
                {
                    success = TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDateTime, out _endDateTime);
                }
                success = TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDate, out _endDate);

                OnPropertyChanged(() => StartDate);
                OnPropertyChanged(() => EndDate);
            }
            else
            {
                // Date strips any time on the picker values. Example: a StartDate of some day at
                // 14:20 with StartTime 06:00 gives that day at 06:00, and a padded EndDate with
                // EndTime 23:59:59.999 gives 23:59:59.999 of the end day.
                this._startDateTime = this._startDate.Date.Add(_startTime);
                this._endDateTime = this._endDate.Date.Add(_endTime);
            }

            OnPropertyChanged(() => StartDateTime);
            OnPropertyChanged(() => EndDateTime);
        }

        /// <summary>
        /// Marks the data dirty for any edit of the current group except its coordinates, and
        /// reacts to type, address and Id edits. Coordinate changes return early because the
        /// geocoding below writes Latitude and Longtitude on the same group, which would otherwise
        /// re-enter this handler and mark it dirty.
        /// </summary>
        private void SelectionGroup_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IEnumerable<SelectionGroup> selectionGroups;
            GoogleGeoCoder geoCoder;
            List<GoogleAddress> adresses;
            ObservableCollection<Location> loc;

            if (SelectionGroup == null) return;
            if (string.Equals(e.PropertyName, "Latitude") || string.Equals(e.PropertyName, "Longtitude")) return;

            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();

            // When the type changes and more than one group in SelectionGroups has this group's
            // Id, a notification is sent and the Id is cleared. Clearing it re-enters this handler
            // and flags the tree.
            if (string.Equals(e.PropertyName, "TypeValue"))
            {
                selectionGroups = SelectionGroups.Where(g => g.Id == SelectionGroup.Id);
                if (selectionGroups.Count() > 1)
                {
                    MessageSender.SendNotification(_ag, Resources.EnergyManagement, Resources.OnlyOneCostCenterAllowed);
                    SelectionGroup.Id = "";
                    return;
                }
            }

            //adres veranderd? -> GPS coordinaten ophalen
            if (string.Equals(e.PropertyName, "Country") || string.Equals(e.PropertyName, "City") || string.Equals(e.PropertyName, "Address") || string.Equals(e.PropertyName, "Zipcode"))
            {
                geoCoder = new GoogleGeoCoder();
                // The query is "address zipcode, city, country" and is built from the group's current
                // values. It runs on every change to any one of these four fields.
                IEnumerable<GoogleAddress> googleAddresses = geoCoder.GeoCode(string.Format("{0} {1}, {2}, {3}", this.SelectionGroup.Address, this.SelectionGroup.Zipcode, this.SelectionGroup.City, this.SelectionGroup.Country));
                // ToList runs the lookup once, so the empty check and the loop below see the same
                // results.
                adresses = googleAddresses.ToList();

                // No match resets both coordinates to 0.0 and removes the map pin.
                if (!adresses.Any())
                {
                    this.SelectionGroup.Latitude = 0.0;
                    this.SelectionGroup.Longtitude = 0.0;
                    Locations = new ObservableCollection<Location>();
                    return;
                }

                // The loop stops after the first address, copying its coordinates to the group and
                // showing a single pin.
                foreach (GoogleAddress address in adresses)
                {
                    this.SelectionGroup.Latitude = address.Coordinates.Latitude;
                    this.SelectionGroup.Longtitude = address.Coordinates.Longitude;

                    loc = new ObservableCollection<Location>
                    {
                        new Location(this.SelectionGroup.Latitude, this.SelectionGroup.Longtitude)
                    };

                    this.Locations = loc;
                    break;
                }
            }

            // A renamed group changes its menu and tree labels, so the next save rebuilds them.
            if (string.Equals(e.PropertyName, "Id"))
            {
                _treeViewIsDirty = true;
            }
        }

        /// <summary>
        /// Marks the data dirty for any edit of the current Source except its coordinates. The tree
        /// is flagged only for "SourceNumber" and "SourceName" changes.
        /// </summary>
        private void _source_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Source == null) return;
            if (string.Equals(e.PropertyName, "Latitude") || string.Equals(e.PropertyName, "Longitude")) return;

            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();

            if (string.Equals(e.PropertyName, "SourceNumber") || string.Equals(e.PropertyName, "SourceName"))
            {
                _treeViewIsDirty = true;
            }
        }

        /// <summary>
        /// Any change of the current Channel, except its coordinates, enables Apply. Channel edits
        /// never flag the tree.
        /// </summary>
        private void _channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Channel == null) return;
            if (string.Equals(e.PropertyName, "Latitude") || string.Equals(e.PropertyName, "Longitude")) return;

            _dataIsDirty = true;
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Publishes this view's toolbar items and refreshes the channel lists, which depend on
        /// Source but are not refreshed when Source is set.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
            OnPropertyChanged(() => AvailableChannels);
            OnPropertyChanged(() => SelectedChannels);
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view, so the
        /// selection and unsaved edits are kept when switching between the detail views.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #region IEnergyManagementViewModel Members

        /// <summary>
        /// These explicit interface members forward to the base class state without adding
        /// behaviour.
        /// </summary>
        bool IEnergyManagementViewModel.HasErrors
        {
            get { return HasErrors; }
        }

        string IEnergyManagementViewModel.ErrorMessage
        {
            get { return ErrorMessage; }
        }

        bool IEnergyManagementViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        bool IEnergyManagementViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }

        #endregion
    }
}
