/*
 * Edits a hierarchy of groups, data sources (devices), their channels, links and alarms, all
 * tracked by one long-lived database context held in _dbContext. The constructor queues LoadData,
 * which fills Groups, Sources and Units and then queues BuildMenu, BuildTree and BuildToolbar.
 * Selecting an entry in the tree or the overview menu goes through GroupClicked or SourceClicked,
 * which save pending work first, reset the selection and navigate the overview and details
 * regions. PropertyChanged handlers on the selected group, source, channel, link and alarm set
 * dirty flags. SaveChanges reads those flags after persisting, and ApplyCommand's can-execute
 * reads _dataIsDirty. Deletes ask for confirmation through an event whose callback does the work,
 * and the device wizard's callback builds new sources or channels from the returned Device.
 */
using CefSharp.Wpf;
using GeoCoding.Google;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Menus;
using KENWOINTERFACELib;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Controls;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Helpers;
using DraraLix.Licensing;
using DraraLix.Sources.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using DialogResult = System.Windows.Forms.DialogResult;

namespace DraraLix.Sources.ViewModels
{
	using Action = DraraLix.DataLayer.DataClasses.Action;
	using Resources = DraraLix.Resources.Global.Resources;

	public partial class SourcesViewModel : ValidatingViewModel, ISourcesViewModel, INavigationAware
	{
		/// <summary>
		/// Resolved from the container in the constructor. It is read by CanAddDevice and
		/// CanAddChannel for the point limit and by ShowCalculation and ShowAlarms for feature
		/// checks.
		/// </summary>
		private readonly ProductLicense _license;
		private XamMenuItem _menuItem;
		private ObservableCollection<TreeItem> _treeItems;
		private ObservableCollection<XamMenuItem> _toolbarItems;
		private IDraraLixDbContext _dbContext;
		private ObservableCollection<Source> _sources;
		private ObservableCollection<Action> _actions;
		private ObservableCollection<Group> _groups;
		private ObservableCollection<GeoCoding.Location> _locations;
		private List<SerialPort> _serialPorts;
		private List<Unit> _units;
		private Group _group;
		private Source _source;
		private Channel _channel;
		private Link _link;
		/// <summary>
		/// Set by every entity PropertyChanged handler that is not ignored. It is the only input to
		/// ApplyCommand's can-execute, so each place that changes it also calls
		/// ApplyCommand.RaiseCanExecuteChanged.
		/// </summary>
		private bool _dataIsDirty;
		/// <summary>
		/// Marks that names, parents or membership changed in a way the tree and menu show.
		/// BuildTree clears it, and SaveChanges rebuilds the tree and reselects the current item
		/// while it is set.
		/// </summary>
		private bool _treeViewIsDirty;
		private string _connectionTestResult;
		/// <summary>
		/// Name of the source whose OPC items are cached in _opcItems. ShowOpcItems refetches the
		/// items when the current channel's source name differs from this value.
		/// </summary>
		private string _opcItemsSource;
		private List<OpcListItem> _opcItems;
		private List<SmartcontrolListItem> _scItems;
		private XamDataTreeNode _selectedNode;
		/// <summary>
		/// Set when a channel is added, edited or deleted. After a successful save, SaveChanges
		/// publishes ChannelsChangedEvent for the current source and clears this flag.
		/// </summary>
		private bool _channelsChanged;
		/// <summary>
		/// Counts channels added since the last save that still count against the licensed points.
		/// CanAddDevice and CanAddChannel add it to the count computed from the database, and
		/// SaveChanges resets it to 0.
		/// </summary>
		private int _unsavedPoints;
		/// <summary>
		/// Set when a source's show-in-PQ property changes. The next successful save then publishes
		/// SourcesChangedEvent with a null payload.
		/// </summary>
		private bool _showInPqDirty;
		private IWpfWebBrowser _webBrowser;
		private readonly bool _traceEnabled;
		private Alarm _alarm;


		#region Ctor
		public SourcesViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
			: base(uc, ag, rg)
		{
			// The variable is read from machine scope. Tracing is enabled only when its value is
			// "verbose" in any letter case; a missing variable or any other value leaves
			// _traceEnabled false.
			string traceConfiguration = Environment.GetEnvironmentVariable("sc.trace", EnvironmentVariableTarget.Machine);
			if (traceConfiguration != null)
			{
				if (traceConfiguration.ToLowerInvariant() == "verbose")
				{
					_traceEnabled = true;
				}
			}

			// The license is resolved before LoadData because the command can-execute checks read
			// it as soon as the commands exist.
			_license = (ProductLicense) _uc.Resolve(typeof (ProductLicense));

			LoadData();

			// In design mode the constructor returns here, so no command is created and no event
			// subscription is made.
			if (IsInDesignMode)
			{
				return;
			}

			SelectedChannelChangedCommand = new DelegateCommand<SelectedRowsCollection>(SelectedChannelChanged);
			SelectedLinkChangedCommand = new DelegateCommand<object>(SelectedLinkChanged);
			SelectedAlarmChangedCommand = new DelegateCommand<SelectedRowsCollection>(SelectedAlarmChanged);
			OkCommand = new DelegateCommand(Ok);
			CancelCommand = new DelegateCommand(Cancel);
			// Apply is enabled only while _dataIsDirty is true. Because the delegate reads a
			// field, the button does not refresh until RaiseCanExecuteChanged is called.
			ApplyCommand = new DelegateCommand(Save, () => _dataIsDirty);
			DeleteGroupCommand = new DelegateCommand(DeleteGroup, CanDeleteGroup);
			DeleteDeviceCommand = new DelegateCommand(DeleteDevice, () => Source != null);
			DeleteChannelCommand = new DelegateCommand(DeleteChannel, () => Channel != null);
			DeleteLinkCommand = new DelegateCommand(DeleteLink, () => Link != null);
			DeleteAlarmCommand = new DelegateCommand(DeleteAlarm, () => Alarm != null);
			ShowOpcServersCommand = new DelegateCommand(ShowOpcServers);
			ShowOpcItemsCommand = new DelegateCommand(ShowOpcItems);
			ShowSmartcontrolItemsCommand = new DelegateCommand(ShowSmartcontrolItems);
			AddGroupCommand = new DelegateCommand(AddGroup);
			AddLinkCommand = new DelegateCommand(AddLink, () => Source != null);
			AddAlarmCommand = new DelegateCommand(AddAlarm, () => Channel != null);
			EditChannelCommand = new DelegateCommand(EditChannel, () => Channel != null);
			GroupClickedCommand = new DelegateCommand<Group>(GroupClicked);
			SourceClickedCommand = new DelegateCommand<Source>(SourceClicked);
			TestConnectionCommand = new DelegateCommand<string>(TestConnection);
			// Both commands run ShowWizard but use different guards. ShowWizard needs a configured
			// Modbus or Smartcontrol source, while AddDevice needs a selected group and free
			// license points.
			ShowWizardCommand = new DelegateCommand<Source>(ShowWizard, CanShowWizard);
			AddDeviceCommand = new DelegateCommand<Source>(ShowWizard, CanAddDevice);
			AddChannelCommand = new DelegateCommand(AddChannel, CanAddChannel);
			// Serial ports and actions are not loaded by the constructor. SerialPorts and Actions
			// stay unset until these events are published, and AddAlarm reports a missing alarm
			// group setting while Actions is null or empty.
			_ag.GetEvent<SerialPortsChangedEvent>().Subscribe(LoadSerialPorts);
			_ag.GetEvent<ActionsChangedEvent>().Subscribe(LoadActions);
			_ag.GetEvent<ShowOverviewEvent>().Subscribe(GroupClicked);
		}
		#endregion


		#region Props
		public XamMenuItem OverviewMenuItem
		{
			get { return _menuItem; }
			private set { SetProperty(ref _menuItem, value); }
		}

		public ObservableCollection<TreeItem> TreeItems
		{
			get { return _treeItems; }
			private set { SetProperty(ref _treeItems, value); }
		}

		/// <summary>
		/// When a group is being edited (no source selected), only top-level groups other than the
		/// group itself are offered as its parent. This stops a group from becoming its own parent
		/// and stops groups being nested deeper than the two levels BuildTree shows. When a source
		/// is selected, every group is offered.
		/// </summary>
		public ObservableCollection<Group> SelectableGroups
		{
			get
			{
				if (Source == null && _group != null)
				{
					return new ObservableCollection<Group>(Groups.Where(g => g.Parent == null && g.Id != _group.Id));
				}

				return Groups;
			}
		}

		public ObservableCollection<Group> Groups
		{
			get { return _groups; }
			set { SetProperty(ref _groups, value); }
		}

		public ObservableCollection<GeoCoding.Location> Locations
		{
			get { return _locations; }
			set { SetProperty(ref _locations, value); }
		}

		public ObservableCollection<Source> Sources
		{
			get { return _sources; }
			set { SetProperty(ref _sources, value); }
		}

		/// <summary>
		/// Returns every channel of every source except those whose Tag equals the selected
		/// channel's Tag, ordered by Tag. Any channel sharing the tag is excluded, not only the
		/// selected one. The list is empty when no channel is selected.
		/// </summary>
		public List<Channel> Channels
		{
			get
			{
				if (Channel == null)
				{
					return new List<Channel>();
				}

				var sources = Sources;
				return sources.SelectMany(s => s.Channels).Where(c => c.Tag != Channel.Tag).OrderBy(c => c.Tag).ToList();
			}
		}

		public ObservableCollection<Action> Actions
		{
			get { return _actions; }
			set { SetProperty(ref _actions, value); }
		}

		public IEnumerable<ModbusDataTypes> DataTypesValues
		{
			// Only values below 100 are offered. AddNewChannels reads a register data type above
			// 100 as a single-bit marker: for example, 103 becomes a UInt16
			// holding-register-single-bit channel with bit index 3.
			get { return Enum.GetValues(typeof (ModbusDataTypes)).Cast<ModbusDataTypes>().Where(t => (int) t < 100); }
		}

		public IEnumerable<RegisterTypes> RegisterTypesValues
		{
			// Register types with a numeric value of 20 or more are not offered in the list.
			get { return Enum.GetValues(typeof (RegisterTypes)).Cast<RegisterTypes>().Where(r => (int) r < 20); }
		}

		public IEnumerable<ChannelTypes> ChannelTypesValues
		{
			get { return Enum.GetValues(typeof (ChannelTypes)).Cast<ChannelTypes>(); }
		}

		public IEnumerable<ByteOrder> ByteOrderValues
		{
			get { return Enum.GetValues(typeof (ByteOrder)).Cast<ByteOrder>(); }
		}

		public List<Unit> Units
		{
			get { return _units; }
			private set { SetProperty(ref _units, value); }
		}

		/// <summary>
		/// Assigning the group that is already current returns at once, so nothing is refreshed.
		/// GroupClicked and AddGroup set null first to force a full refresh.
		/// </summary>
		public Group Group
		{
			get { return _group; }
			set
			{
				if (_group == value)
				{
					return;
				}

				// The handler is moved from the old group to the new one. Without the unsubscribe,
				// edits to a previously selected group would still mark this view model dirty.
				if (_group != null)
				{
					_group.PropertyChanged -= _group_PropertyChanged;
				}

				SetProperty(ref _group, value);
				OnPropertyChanged(() => CanGroupChange);

				DeleteGroupCommand.RaiseCanExecuteChanged();
				AddDeviceCommand.RaiseCanExecuteChanged();
				AddGroupCommand.RaiseCanExecuteChanged();

				if (_group != null)
				{
					_group.PropertyChanged += _group_PropertyChanged;
				}

				// A map marker is shown only when both coordinates are clearly non-zero: |Lat|
				// must exceed 0.0001 and |Long| must exceed 0.001. For example, Lat 52.1 with Long
				// 0.0005 shows no marker.
				if (_group != null && Math.Abs(_group.Lat) > 0.0001 && Math.Abs(_group.Long) > 0.001)
				{
					Locations = new ObservableCollection<GeoCoding.Location> {new GeoCoding.Location(_group.Lat, _group.Long)};
				}
				else
				{
					Locations = new ObservableCollection<GeoCoding.Location>();
				}
			}
		}

		/// <summary>
		/// Each assignment of a non-null source publishes CurrentSourceChangedEvent with its Id.
		/// Properties that derive from Source are then re-announced so bound views recompute them.
		/// </summary>
		public Source Source
		{
			get { return _source; }
			set
			{
				if (_source == value)
				{
					return;
				}

				if (_source != null)
				{
					_source.PropertyChanged -= _source_PropertyChanged;
				}
				SetProperty(ref _source, value);
				if (_source != null)
				{
					_source.PropertyChanged += _source_PropertyChanged;
					_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(_source.Id));
				}
				DeleteDeviceCommand.RaiseCanExecuteChanged();
				ShowWizardCommand.RaiseCanExecuteChanged();
				AddChannelCommand.RaiseCanExecuteChanged();
				AddLinkCommand.RaiseCanExecuteChanged();
				OnPropertyChanged(() => CanByteOrderChange);
				OnPropertyChanged(() => WebUrl);
				OnPropertyChanged(() => ShowCalculation);
				OnPropertyChanged(() => ShowCommunication);
			}
		}

		/// <summary>
		/// The handler is moved from the old channel to the new one. Only the edit and delete
		/// commands depend on Channel, so only those are refreshed.
		/// </summary>
		public Channel Channel
		{
			get { return _channel; }
			set
			{
				if (_channel == value)
				{
					return;
				}

				if (_channel != null)
				{
					_channel.PropertyChanged -= _channel_PropertyChanged;
				}
				SetProperty(ref _channel, value);
				if (_channel != null)
				{
					_channel.PropertyChanged += _channel_PropertyChanged;
				}

				DeleteChannelCommand.RaiseCanExecuteChanged();
				EditChannelCommand.RaiseCanExecuteChanged();
			}
		}

		public Link Link
		{
			get { return _link; }
			set
			{
				if (_link == value)
				{
					return;
				}
				if (_link != null)
				{
					_link.PropertyChanged -= _link_PropertyChanged;
				}
				SetProperty(ref _link, value);
				DeleteLinkCommand.RaiseCanExecuteChanged();
				if (_link != null)
				{
					_link.PropertyChanged += _link_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// This setter also raises DeleteAlarmCommand. SelectedAlarmChanged raises it again so the
		/// command refreshes even when the same alarm is selected again and this setter returns
		/// early.
		/// </summary>
		public Alarm Alarm
		{
			get { return _alarm; }
			set
			{
				if (_alarm == value)
				{
					return;
				}
				if (_alarm != null)
				{
					_alarm.PropertyChanged -= _alarm_PropertyChanged;
				}
				SetProperty(ref _alarm, value);
				DeleteAlarmCommand.RaiseCanExecuteChanged();
				if (_alarm != null)
				{
					_alarm.PropertyChanged += _alarm_PropertyChanged;
				}
			}
		}

		public List<SerialPort> SerialPorts
		{
			get { return _serialPorts; }
			private set { SetProperty(ref _serialPorts, value); }
		}

		/// <summary>
		/// Returns the newest LogDate among the server state log rows. When there are no rows, or
		/// when any exception occurs during the query, it returns the current local time instead.
		/// </summary>
		public DateTime LastServiceStart
		{
			get
			{
				try
				{
					if (!_dbContext.ServerStateLogging.Any())
					{
						_dbContext.ServerStateLogging.Load();
					}

					return !_dbContext.ServerStateLogging.Any() ? DateTime.Now : _dbContext.ServerStateLogging.Max(s => s.LogDate);
				}
				catch
				{
					return DateTime.Now;
				}
			}
		}

		public string ConnectionTestResult
		{
			get { return _connectionTestResult; }
			set { SetProperty(ref _connectionTestResult, value); }
		}

		/// <summary>
		/// True only when the source protocol, lower-cased, contains the PROGIDPREFIX constant. A
		/// null or empty protocol gives false.
		/// </summary>
		public bool CanByteOrderChange
		{
			get { return Source != null && !String.IsNullOrEmpty(Source.Protocol) && Source.Protocol.ToLowerInvariant().Contains(StringResources.PROGIDPREFIX); }
		}

		/// <summary>
		/// A group may change its parent only while it has no subgroups. This keeps nesting at two
		/// group levels, because a group that has children cannot itself become a child.
		/// </summary>
		public bool CanGroupChange
		{
			get { return Group != null && Group.Groups != null && Group.Groups.Count == 0; }
		}

		public List<string> EclFunctions
		{
			get
			{
				return DraraLix.DataLayer.DataClasses.EclFunctions.Functions;
			}
		}

		public List<OpcListItem> OpcItems
		{
			get { return _opcItems; }
		}

		public List<SmartcontrolListItem> SmartcontrolItems
		{
			get { return _scItems; }
		}

		/// <summary>
		/// For a device with a ConfigUrl, the result is the http scheme followed by ConfigUrl and
		/// Port joined as host:port; for example, meter1 and 8080 give meter1:8080 after the
		/// scheme. Every other case gives the blank page.
		/// </summary>
		public string WebUrl
		{
			get { return Source != null && Source.IsDevice && !String.IsNullOrEmpty(Source.ConfigUrl) ? String.Format("http://{0}:{1}", Source.ConfigUrl, Source.Port.ToString()) : "about:blank"; }
		}

		public XamDataTreeExtended Tree { get; set; }

		/// <summary>
		/// SetProperty returns false when the node is unchanged, so clicking the selected node
		/// again does nothing. A changed node dispatches on its DataItem: a Group goes to
		/// GroupClicked and a Source to SourceClicked. Both save pending changes first, and any
		/// other item type is ignored.
		/// </summary>
		public XamDataTreeNode SelectedNode
		{
			get { return _selectedNode; }
			set
			{
				if (!SetProperty(ref _selectedNode, value))
				{
					return;
				}

				if (_selectedNode != null && _selectedNode.Data != null)
				{
					var treeItem = _selectedNode.Data as TreeItem;
					if (treeItem != null && treeItem.DataItem != null)
					{
						var group = treeItem.DataItem as Group;
						if (group != null)
						{
							GroupClicked(group);
						}
						else
						{
							var source = treeItem.DataItem as Source;
							if (source != null)
							{
								SourceClicked(source);
							}
						}
					}
				}
			}
		}

		public bool ShowCommunication
		{
			// True for any selected source whose type is neither a virtual device nor an external
			// device.
			get { return Source != null && (Source.Type != SourceType.VirtualDevice & Source.Type != SourceType.ExternalDevice); }
		}

		public bool ShowCalculation
		{
			// Calculation settings are shown only for virtual devices, and only when the license
			// grants advanced calculations.
			get { return Source != null && _license.AdvancedCalculations && Source.Type == SourceType.VirtualDevice; }
		}


		/// <summary>
		/// Hidden when no license was resolved; otherwise the license decides whether the actions
		/// feature is allowed.
		/// </summary>
		public bool ShowAlarms
		{
			get
			{
				if (_license == null)
				{
					return false;
				}
				return _license.Allows((int)Features.Actions);
			}
		}

		/// <summary>
		/// Uses the same type rule as ShowCommunication, but explicitly returns false when no
		/// source is selected.
		/// </summary>
		public bool ShowInterval
		{
			get
			{
				if (Source == null)
				{
					return false;
				}

				return Source.Type != SourceType.ExternalDevice & Source.Type != SourceType.VirtualDevice;
			}
		}

		public IWpfWebBrowser WebBrowser
		{
			get { return _webBrowser; }
			set { SetProperty(ref _webBrowser, value); }
		}
		#endregion


		#region Commands
		public DelegateCommand<SelectedRowsCollection> SelectedChannelChangedCommand { get; private set; }
		public DelegateCommand<object> SelectedLinkChangedCommand { get; private set; }
		public DelegateCommand<SelectedRowsCollection> SelectedAlarmChangedCommand { get; private set; }
		public DelegateCommand OkCommand { get; private set; }
		public DelegateCommand ApplyCommand { get; private set; }
		public DelegateCommand CancelCommand { get; private set; }
		public DelegateCommand AddGroupCommand { get; private set; }
		public DelegateCommand<Source> AddDeviceCommand { get; private set; }
		public DelegateCommand<Source> ShowWizardCommand { get; private set; }
		public DelegateCommand AddChannelCommand { get; private set; }
		public DelegateCommand AddLinkCommand { get; private set; }
		public DelegateCommand AddAlarmCommand { get; private set; }
		public DelegateCommand EditChannelCommand { get; private set; }
		public DelegateCommand DeleteGroupCommand { get; private set; }
		public DelegateCommand DeleteDeviceCommand { get; private set; }
		public DelegateCommand DeleteChannelCommand { get; private set; }
		public DelegateCommand DeleteLinkCommand { get; private set; }
		public DelegateCommand DeleteAlarmCommand { get; private set; }
		public DelegateCommand ShowOpcServersCommand { get; private set; }
		public DelegateCommand ShowOpcItemsCommand { get; private set; }
		public DelegateCommand ShowSmartcontrolItemsCommand { get; private set; }
		public DelegateCommand<Group> GroupClickedCommand { get; private set; }
		public DelegateCommand<Source> SourceClickedCommand { get; private set; }
		public DelegateCommand<string> TestConnectionCommand { get; private set; }
		public DelegateCommand<Group> ParentGroupChangedCommand { get; set; }
		#endregion


		#region Helpers
		/// <summary>
		/// The root item passes a null parameter to GroupClickedCommand, and GroupClicked turns
		/// null into the first group. Top-level groups are then added beneath the root, sorted by
		/// name.
		/// </summary>
		private void BuildMenu()
		{
			var xamMenuItem = new XamMenuItem
			{
				DataContext = this,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/EditGroup.ico", UriKind.Absolute))},
				Header = Resources.EditSettings,
				Tag = StringResources.EDITSETTINGSTAG,
				Command = GroupClickedCommand,
				CommandParameter = null
			};

			BuildMenuItems(menuItem: xamMenuItem, groups: Groups.Where(g => g.Parent == null).OrderBy(g => g.Name));

			OverviewMenuItem = xamMenuItem;

			// Published with a null payload, as a signal that OverviewMenuItem has been replaced.
			_ag.GetEvent<OverviewMenuItemsUpdatedEvent>().Publish(null);
		}

		/// <summary>
		/// Recurses by ParentId, so unlike BuildTree the menu shows groups at any depth. Within
		/// each group item, subgroups are listed before sources, and both are sorted by name.
		/// </summary>
		private void BuildMenuItems(XamMenuItem menuItem, IEnumerable<Group> groups)
		{
			foreach (var group in groups)
			{
				var root = group;
				var xamMenuItem = new XamMenuItem
				{
					Header = new TextBlock {Text = group.Name},
					Tag = StringResources.GROUPPROPERTY,
					Command = GroupClickedCommand,
					CommandParameter = root
				};

				// ToList evaluates the query at once, while root still refers to the current
				// group.
				var subGroups = Groups.Where(g => g.ParentId == root.Id).OrderBy(g => g.Name).ToList();
				BuildMenuItems(menuItem: xamMenuItem, groups: subGroups);

				AddSourcesToMenuItem(menuItem: xamMenuItem, groupId: root.Id);

				menuItem.Items.Add(xamMenuItem);
			}
		}

		private void AddSourcesToMenuItem(XamMenuItem menuItem, String groupId)
		{
			// The header uses the same "Name - Description" text as the tree items, so a menu
			// entry and its tree node carry identical labels.
			var source = Sources.Where(s => s.Group.Id == groupId).OrderBy(s => s.Name);
			foreach (var src in source)
			{
				var xamMenuItem = new XamMenuItem
				{
					Header = new TextBlock {Text = String.Format("{0} - {1}", src.Name, src.Description)},
					Tag = StringResources.SOURCEPROPERTY,
					Command = SourceClickedCommand,
					CommandParameter = src
				};

				menuItem.Items.Add(xamMenuItem);
			}
		}

		/// <summary>
		/// Only top-level groups, their direct subgroups and the sources of both are added. A group
		/// nested deeper than that does not appear in the tree. Node names double as search keys
		/// for ExpandAndSelectTreeItems, so when two nodes share a name, the first one found is
		/// selected.
		/// </summary>
		private void BuildTree()
		{
			var treeItems = new ObservableCollection<TreeItem>();
			var groups = Groups.Where(g => g.Parent == null).OrderBy(g => g.Name);
			foreach (var group in groups)
			{
				var ti = new TreeItem
				{
					Icon = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/Group.ico", UriKind.Absolute)),
					Name = group.Name,
					DataItem = group,
					IsExpanded = false,
					IsSelected = false
				};

				AddSubGroupsToTreeItem(ref ti, group);
				AddSourcesToTreeItem(ref ti, group);


				treeItems.Add(ti);
			}

			TreeItems = treeItems;
			// The tree now matches the data, so the flag is cleared to stop SaveChanges from
			// rebuilding it again.
			_treeViewIsDirty = false;
		}

		/// <summary>
		/// Adds each direct subgroup with its sources, but not that subgroup's own subgroups.
		/// </summary>
		private void AddSubGroupsToTreeItem(ref TreeItem parentItem, Group group)
		{
			foreach (var group1 in group.Groups.OrderBy(s => s.Name))
			{
				var ti = new TreeItem
				{
					Icon = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/Group.ico", UriKind.Absolute)),
					Name = group1.Name,
					Parent = parentItem,
					DataItem = group1,
					IsExpanded = false,
					IsSelected = false
				};
				AddSourcesToTreeItem(ref ti, group1);
				parentItem.TreeItems.Add(ti);
			}
		}

		/// <summary>
		/// A source node is labelled "Name - Description", the same key SourceClicked searches for.
		/// </summary>
		private void AddSourcesToTreeItem(ref TreeItem parentItem, Group group)
		{
			var collect = group.Sources.OrderBy(s => s.Name);
			foreach (var c in collect)
			{
				var ti = new TreeItem
				{
					Icon = c.TypeImage,
					Name = String.Format("{0} - {1}", c.Name, c.Description),
					Parent = parentItem,
					DataItem = c,
					IsExpanded = false,
					IsSelected = false
				};

				parentItem.TreeItems.Add(ti);
			}
		}

		/// <summary>
		/// The toolbar is built once. A later LoadData queues this method again, but it returns
		/// here, so the items stay bound to the IHistoryDataViewModel resolved on the first call.
		/// </summary>
		private void BuildToolbar()
		{
			if (_toolbarItems != null)
			{
				return;
			}

			var histVm = _uc.Resolve<IHistoryDataViewModel>();
			_toolbarItems = new ObservableCollection<XamMenuItem>();
			_toolbarItems.Add(BuildGraphTypeItem(histVm));
			var interruptionItem = new XamMenuItem
			{
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/PqGraph.png", UriKind.Absolute))},
				Header = Resources.ButtonInterruptionText,
				Command = histVm.ShowPqInterrupCommand,
				Tag = StringResources.EDITSETTINGSTAG
			};
			_toolbarItems.Add(interruptionItem);

			var swellItem = new XamMenuItem
			{
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/SwellChecked.png", UriKind.Absolute))},
				Header = Resources.ButtonSwellText,
				Command = histVm.ShowPqSwellCommand,
				Tag = StringResources.EDITSETTINGSTAG
			};
			_toolbarItems.Add(swellItem);
		}

		/// <summary>
		/// Returns a graph menu item holding five child entries. Each child uses the history view
		/// model as its data context and runs one of its commands.
		/// </summary>
		private XamMenuItem BuildGraphTypeItem(IHistoryDataViewModel histVm)
		{
			var mainItem = new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/graph.ico", UriKind.Absolute))},
				Header = Resources.ButtonGraphText,
				Tag = StringResources.EDITSETTINGSTAG
			};

			#region Line or Bar
			mainItem.Items.Add(new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/graph.ico", UriKind.Absolute))},
				Header = Resources.ButtonLineOrBar,
				Command = histVm.ShowGraphCommand
			});
			#endregion

			#region Graph Properties
			mainItem.Items.Add(new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/graph.ico", UriKind.Absolute))},
				Header = Resources.ButtonGraphPropertiesText,
				Command = histVm.ShowGraphPropertiesCommand
			});
			#endregion

			#region Export Menu
			mainItem.Items.Add(new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/save.ico", UriKind.Absolute))},
				Header = Resources.ButtonExportText,
				Command = histVm.PrepareExportCommand
			});
			#endregion

			#region Symbol Map
			mainItem.Items.Add(new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/graph.ico", UriKind.Absolute))},
				Header = Resources.ExportSymbols,
				Command = histVm.ExportSymbolMapCommand
			});
			#endregion

			#region Map
			mainItem.Items.Add(new XamMenuItem
			{
				DataContext = histVm,
				Icon = new Image {Source = new BitmapImage(new Uri(@"pack://application:,,,/DraraLix.Sources;component/Resources/Map.ico", UriKind.Absolute))},
				Header = Resources.ButtonMapText,
				Command = histVm.ShowMapCommand
			});
			#endregion

			return mainItem;
		}

		/// <summary>
		/// All of the work runs in the action given to BeginInvokeOnUiThread. A new context
		/// replaces _dbContext, so any entity edits tracked by the previous context are discarded;
		/// Cancel relies on this.
		/// </summary>
		private void LoadData()
		{
			BeginInvokeOnUiThread(new System.Action(() =>
			{
				try
				{
					_dbContext = null;
					_dbContext = DraraLixDbContextFactory.Create();
					var culture = _uc.Resolve<CultureInfo>();
					if (culture != null && !String.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
					{
						DraraLixCultureInfo.SetCurrentCulture(culture.TwoLetterISOLanguageName);
					}

					// Each collection is set to null before being replaced, which raises a change
					// notification with no value before the new instance is assigned.
					Groups = null;
					Groups = new ObservableCollection<Group>(_dbContext.Groups);
					Sources = null;
					Sources = new ObservableCollection<Source>(_dbContext.Sources);
					Units = null;
					Units = _dbContext.Units.OrderBy(u => u.Category).ThenBy(u => u.Abbreviation).ToList();
					SelectedNode = null;
					WebBrowser = null;
					CanInitializeDatabase = false;

					// The menu, tree and toolbar are queued on the dispatcher rather than called
					// directly, so they run after this action has finished and see the new Groups
					// and Sources. Exceptions they throw are not caught by the catch below.
					DispatcherOperation menu = Application.Current.Dispatcher.BeginInvoke(new System.Action(BuildMenu), new object[] { });
					DispatcherOperation tree = Application.Current.Dispatcher.BeginInvoke(new System.Action(BuildTree), new object[] { });
					DispatcherOperation toolbar = Application.Current.Dispatcher.BeginInvoke(new System.Action(BuildToolbar), new object[] { });
				}
				catch (Exception e)
				{
					_ag.ShowErrorMessage(Resources.CannotLoadData, e);
				}
			}));
		}

		/// <summary>
		/// The event payload is ignored; the ports are reloaded through the shared _dbContext and
		/// sorted by name.
		/// </summary>
		private void LoadSerialPorts(object ignore)
		{
			BeginInvokeOnUiThread(new System.Action(() =>
			{
				try
				{
					var culture = _uc.Resolve<CultureInfo>();
					if (culture != null && !String.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
					{
						DraraLixCultureInfo.SetCurrentCulture(culture.TwoLetterISOLanguageName);
					}

					SerialPorts = null;
					SerialPorts = _dbContext.SerialPorts.OrderBy(s => s.Name).ToList();
				}
				catch (Exception e)
				{
					_ag.ShowErrorMessage(Resources.CannotLoadSettings, e);
				}
			}));
		}

		/// <summary>
		/// Actions are read through a separate context that is disposed at once, so _dbContext does
		/// not track them.
		/// </summary>
		private void LoadActions(Action ignore)
		{
			BeginInvokeOnUiThread(new System.Action(() =>
			{
				try
				{
					var culture = _uc.Resolve<CultureInfo>();
					if (culture != null && !String.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
					{
						DraraLixCultureInfo.SetCurrentCulture(culture.TwoLetterISOLanguageName);
					}

					using (var dbContext = DraraLixDbContextFactory.Create())
					{
						Actions = null;
						Actions = new ObservableCollection<Action>(dbContext.Actions.ToList());
					}
				}
				catch (Exception e)
				{
					_ag.ShowErrorMessage(Resources.CannotLoadSettings, e);
				}
			}));
		}

		/// <summary>
		/// Only the first selected row is used. An empty or null selection clears Channel.
		/// </summary>
		private void SelectedChannelChanged(SelectedRowsCollection channels)
		{
			try
			{
				if (channels != null && channels.Count > 0)
				{
					Channel = (Channel) channels[0].Data;
				}
				else
				{
					Channel = null;
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotChangeSelectedChannel, e);
			}
		}

		/// <summary>
		/// The link arrives as a plain object and is cast to Link, so any other type throws and is
		/// reported as an error.
		/// </summary>
		private void SelectedLinkChanged(object link)
		{
			try
			{
				if (link != null)
				{
					Link = (Link) link;
				}
				else
				{
					Link = null;
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotChangeSelectedLink, e);
			}
		}

		private void SelectedAlarmChanged(SelectedRowsCollection alarms)
		{
			try
			{
				if (alarms != null && alarms.Count > 0)
				{
					Alarm = (Alarm) alarms[0].Data;
				}
				else
				{
					Alarm = null;
				}

				DeleteAlarmCommand.RaiseCanExecuteChanged();
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotChangeSelectedAlarm, e);
			}
		}

		/// <summary>
		/// The selection is cleared and the view navigates away only when SaveChanges returns true.
		/// SaveChanges returns false only after it has reported an exception, and in that case the
		/// view stays open.
		/// </summary>
		private void Ok()
		{
			try
			{
				if (SaveChanges())
				{
					Group = null;
					Source = null;
					Channel = null;
					Link = null;
					_rg.RequestNavigate(StringResources.OVERVIEWREGION, ViewNames.InitialsViewName);
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotClose, e);
			}
		}

		public void Save()
		{
			SaveChanges();
		}

		/// <summary>
		/// Returns false only when an exception was caught and reported; otherwise it returns true,
		/// even when there was nothing to save.
		/// </summary>
		private bool SaveChanges()
		{
			bool dirty = false;
			try
			{
				// The context's own change tracking decides whether anything is written. The view
				// model's flags only govern the follow-up work.
				dirty = _dbContext.HasChanges;
				if (_traceEnabled)
				{
					Trace.Source(Resources.ModelContainsChanges + dirty);
				}
				if (dirty)
				{
					// RemoveUnVisibleGroups runs before the context is saved, so whatever it
					// changes is written in the same SaveChanges call.
					RemoveUnVisibleGroups();
					if (_traceEnabled)
					{
						Trace.Source(Resources.ModelSaving);
					}

					int count = _dbContext.SaveChanges();
					_dataIsDirty = false;
					_unsavedPoints = 0;
					ApplyCommand.RaiseCanExecuteChanged();
					AddToSelectionGroups();
					if (Group != null)
					{
						if (Group.IsRedVisible)
						{
							Group.IsRedVisible = false;
						}
					}
					// The tree and menu are rebuilt, then the current item is reselected.
					// GroupClicked and SourceClicked call SaveChanges again before selecting.
					if (_treeViewIsDirty)
					{
						UpdateTree();
						UpdateTreeItems();
						if (Group != null && Source == null)
						{
							GroupClicked(Group);
						}

						if (Source != null)
						{
							SourceClicked(Source);
						}
					}

					// Channel changes are announced only when a source is still selected, but the
					// flag is cleared either way.
					if (_channelsChanged)
					{
						if (Source != null)
						{
							_ag.GetEvent<ChannelsChangedEvent>().Publish(new ChannelsChangedMessage(Source.Id, 1));
						}
						_channelsChanged = false;
					}

					if (_showInPqDirty)
					{
						_ag.GetEvent<SourcesChangedEvent>().Publish(null);
						_showInPqDirty = false;
					}
					AddChannelCommand.RaiseCanExecuteChanged();
				}
				else if (_dataIsDirty | _treeViewIsDirty | _channelsChanged | _showInPqDirty | ApplyCommand.CanExecute())
				{
					_dataIsDirty = false;
					_treeViewIsDirty = false;
					_channelsChanged = false;
					_showInPqDirty = false;
					ApplyCommand.RaiseCanExecuteChanged();
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotSave, e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Pending edits are dropped because LoadData replaces the context. The selection is
		/// cleared first, so the property handlers are moved off the old entities.
		/// </summary>
		private void Cancel()
		{
			try
			{
				_channelsChanged = false;
				Group = null;
				Source = null;
				Channel = null;
				Link = null;
				LoadData();
				_rg.RequestNavigate(StringResources.OVERVIEWREGION, ViewNames.InitialsViewName);
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotCancel, e);
			}
		}

		/// <summary>
		/// Creates a visible group marked red, adds it to both Groups and the context, and selects
		/// it. It is written only when the user saves, and SaveChanges then clears IsRedVisible on
		/// the selected group.
		/// </summary>
		private void AddGroup()
		{
			Group newGroup = null;
			try
			{
				_rg.RequestNavigate(StringResources.OVERVIEWREGION, ViewNames.SourcesViewName);
				_rg.RequestNavigate(StringResources.DETAILSREGION, ViewNames.GroupDetailsViewName);
				newGroup = new Group();

				// The default Id is built from the group count. For example, with 4 groups the Id
				// becomes the localized grouping text followed by " (5)".
				newGroup.Id = String.Format(Resources.Grouping + " ({0})", Groups.Count + 1);
				newGroup.Name = Resources.ThisIsTheNewGroup;
				newGroup.Visible = true;
				newGroup.IsRedVisible = true;
				Groups.Add(newGroup);
				Group added = _dbContext.Groups.Add(newGroup);
				// Group is cleared so the setter's equality check cannot skip the new group.
				// _group is then set directly, only so SelectableGroups is computed against the
				// new group. After that notification, the real setter runs and hooks events and
				// sets Locations.
				Group = null;
				_group = newGroup;
				OnPropertyChanged(() => SelectableGroups);
				_group = null;
				Group = newGroup;

				_dataIsDirty = true;
				ApplyCommand.RaiseCanExecuteChanged();
				_treeViewIsDirty = true;
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddGroup, e);
			}
		}

		private void DeleteGroup()
		{
			var message = new ConfirmationMessage(DeleteGroupRequested_CallBack)
			{
				Title = Resources.Delete, Message = Resources.DeleteGroupFromTree
			};
			_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
		}

		/// <summary>
		/// A group can be deleted only when it has no subgroups and no sources.
		/// </summary>
		private bool CanDeleteGroup()
		{
			if (Group != null && Group.Groups.Count == 0)
			{
				return Group.Sources.Count == 0;
			}
			return false;
		}

		/// <summary>
		/// The command parameter is ignored; the check uses the selected Source. The wizard needs a
		/// protocol and a model, a protocol that is not exactly the PROGIDPREFIX constant after
		/// trimming, and a Modbus TCP, Modbus RTU or Smartcontrol source type.
		/// </summary>
		private bool CanShowWizard(Source obj)
		{
			if (Source != null && !String.IsNullOrEmpty(Source.Protocol) && !String.IsNullOrEmpty(Source.Model))
			{
				if (Source.Protocol.ToLowerInvariant().Trim() != StringResources.PROGIDPREFIX)
				{
					return Source.Type == SourceType.ModbusTcp || Source.Type == SourceType.ModbusRtu || Source.Type == SourceType.Smartcontrol;
				}
			}
			return false;
		}

		/// <summary>
		/// A license of 10000 or more points, or of exactly 1 point, is treated as unlimited.
		/// Otherwise the saved point count plus _unsavedPoints must stay below the limit. For
		/// example, with a limit of 500, 480 saved points and 19 unsaved points give 499, which is
		/// allowed; one more unsaved point blocks the command.
		/// </summary>
		private bool CanAddDevice(Source obj)
		{
			if (Group == null)
			{
				return false;
			}

			if (_license.NumberOfPoints >= 10000 || _license.NumberOfPoints == 1)
			{
				return true;
			}

			string message = null;
			int points = LicenseValidator.CalculateNumberOfPoints(out message);
			// The validator's warning, if any, is shown each time this check runs.
			if (!String.IsNullOrEmpty(message))
			{
				_ag.ShowWarningMessage(StringResources.LICENSETITLE, message);
			}
			points += _unsavedPoints;
			return points < _license.NumberOfPoints;
		}

		/// <summary>
		/// Follows the same point rule as CanAddDevice. In addition, sources whose protocol
		/// contains either interface prog-id and whose model InterfaceTypes reports as unlimited
		/// may always add channels.
		/// </summary>
		private bool CanAddChannel()
		{
			if (Source == null)
			{
				return false;
			}

			if (_license.NumberOfPoints >= 10000 || _license.NumberOfPoints == 1)
			{
				return true;
			}

			if (!String.IsNullOrEmpty(Source.Model))
			{
				if (Source.Protocol.ToLowerInvariant().Contains(StringResources.IEXAPLUSPROGID) | Source.Protocol.ToLowerInvariant().Contains(StringResources.IEXANGRADDPROGID))
				{
					if (InterfaceTypes.IsUnlimitedModel(Source.Model))
					{
						return true;
					}
				}
			}

			string message = null;
			int points = LicenseValidator.CalculateNumberOfPoints(out message);
			if (!String.IsNullOrEmpty(message))
			{
				_ag.ShowWarningMessage(StringResources.LICENSETITLE, message);
			}
			points += _unsavedPoints;
			return points < _license.NumberOfPoints;
		}

		/// <summary>
		/// IsWaiting stays true until ShowWizard_Callback clears it in its finally block.
		/// </summary>
		private void ShowWizard(Source source)
		{
			IsWaiting = true;
			_ag.GetEvent<ShowSourceWizardEvent>().Publish(new ShowSourceWizardMessage(Group, source, ShowWizard_Callback));
		}

		/// <summary>
		/// A null device returns from inside the try block, so the finally still clears IsWaiting.
		/// SelectedGroupId 0 means a new source; any other value adds channels to the selected
		/// Source.
		/// </summary>
		private void ShowWizard_Callback(Device dev)
		{
			BeginInvokeOnUiThread(new System.Action(() =>
			{
				try
				{
					if (dev == null)
					{
						return;
					}

					try
					{
						var culture = _uc.Resolve<CultureInfo>();
						if (culture != null && !String.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
						{
							DraraLixCultureInfo.SetCurrentCulture(culture.TwoLetterISOLanguageName);
						}

						if (dev.SelectedGroupId == 0)
						{
							#region Source

							Source source = AddNewDevice(dev);

							if (source != null)
							{
								// Dispatcher.Invoke runs synchronously, so the source is saved and
								// selected before the commands below are refreshed.
								Application.Current.Dispatcher.Invoke(new System.Action(() =>
								{
									Sources.Add(source);
									_dbContext.Sources.Add(source);
									Source = source;
									bool saved = SaveChanges();
									// SaveChanges may reselect through SourceClicked, which sets
									// Source to null along the way. If Source is still null
									// afterwards, the new source is restored so the following
									// Source.Id reads do not fail.
									if (Source == null)
									{
										Source = source;
									}

									_ag.GetEvent<SourcesChangedEvent>().Publish(new SourcesChangedMessage(Source.Id));
									_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(Source.Id));
									SourceClicked(source);
								}));
							}

							#endregion
						}
						else
						{
							#region Channel

							List<Channel> channels = AddNewChannels(dev);

							if (channels != null && channels.Any())
							{
								Application.Current.Dispatcher.Invoke(new System.Action(() =>
								{
									// The context is saved directly here, bypassing SaveChanges,
									// so the tree rebuild, _unsavedPoints reset and other flag
									// handling of that method do not run. Only _dataIsDirty is
									// cleared.
									Source.Channels.AddRange(channels);
									int count = _dbContext.SaveChanges();
									_dataIsDirty = false;
								}));
							}

							#endregion

							_ag.GetEvent<ChannelsChangedEvent>().Publish(new ChannelsChangedMessage(Source.Id, 1));
						}
						ShowWizardCommand.RaiseCanExecuteChanged();
						AddChannelCommand.RaiseCanExecuteChanged();
					}
					catch (Exception e)
					{
						_ag.ShowErrorMessage(Resources.CannotAddDevice, e);
					}
				}
				finally
				{
					IsWaiting = false;
				}
			}));
		}

		/// <summary>
		/// Copies the wizard's device settings into a new Source and attaches its selected
		/// registers as channels numbered from 1. On any exception it reports the error and returns
		/// null, and the caller then adds nothing.
		/// </summary>
		private Source AddNewDevice(Device dev)
		{
			List<Channel> channels;
			Source source = default(Source);
			try
			{
				source = new Source();
				source.Name = dev.Name;
				source.Description = dev.Description;
				source.ConfigUrl = dev.IpAddress;
				source.Type = dev.Type;
				source.DisplayName = dev.Description;
				source.GroupId = dev.Group.Id;
				source.SerialPort = dev.Port;
				source.ConfigPath = dev.ConfigPath;
				source.OpcServer = dev.OpcServer;
				source.Protocol = dev.Protocol;
				source.SlaveId = dev.SlaveId;
				source.Model = dev.Model;
				source.Unit = dev.Unit;
				source.Interval = dev.Interval;
				source.LogInterval = dev.Interval;
				source.Timeout = dev.Timeout;
				source.Retries = dev.Retries;
				source.ByteOrder = dev.ByteOrder;
				source.PqdifImportInterval = PqdifImportInterval.None;
				source.IsVisible = dev.IsVisible;
				source.UsePhaseVoltageRatios = dev.UsePhaseVoltageRatios;
				source.IsDevice = dev.IsDevice;
				// The binary format flag is kept only for Modbus TCP and RTU devices; every other
				// type gets false.
				source.BinaryFormat = (dev.Type == SourceType.ModbusTcp || dev.Type == SourceType.ModbusRtu) ? dev.BinaryFormat : false;
				source.Source1 = dev.Source;
				// The import interval checks run in order, so a later flag overrides an earlier
				// one. For example, with both Pqdif and Dailies set, the result is ThreeHour. With
				// no flag set, the interval stays None.
				if (dev.Pqdif)
				{
					source.PqdifImportInterval = PqdifImportInterval.FiveMinutes;
				}
				if (dev.Hourlies)
				{
					source.PqdifImportInterval = PqdifImportInterval.OneHour;
				}
				if (dev.Dailies)
				{
					source.PqdifImportInterval = PqdifImportInterval.ThreeHour;
				}
				if (dev.Monthlies)
				{
					source.PqdifImportInterval = PqdifImportInterval.TwentyFourHour;
				}
				if (dev.Recorder != null)
				{
					source.RecorderSourceId = dev.Recorder.Id;
				}
				source.LogCycle = dev.Cycle;
				source.ImportPath = dev.ImportPath;
				source.ConnectionString = dev.ConnectionString;
				source.HasInactiveContinueFlag = true;
				// The tree must be rebuilt on the next save to show the new source.
				_treeViewIsDirty = true;
				channels = AddNewChannels(dev, source, 0);

				if (channels != null)
				{
					if (channels.Count > 0)
					{
						source.Channels.AddRange(channels);
					}
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddDevice, e);
				return null;
			}
			return source;
		}

		private void DeleteDevice()
		{
			var message = new ConfirmationMessage(DeleteDeviceRequested_CallBack)
			{
				Title = Resources.Delete, Message = Resources.DeleteSourceFromTree
			};
			_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
		}

		/// <summary>
		/// The rows are only marked for removal in the context. They are written with the next
		/// SaveChanges call.
		/// </summary>
		private void DeleteFromSelectionGroups(int sourceId)
		{
			var channelsToDelete = _dbContext.SelectionGroupChannels.Where(c => c.SourceId == sourceId).ToList();
			foreach (var c in channelsToDelete)
			{
				_dbContext.SelectionGroupChannels.Remove(c);
			}

			var sourcesToDelete = _dbContext.SelectionGroupSources.Where(s => s.SourceId == sourceId).ToList();
			foreach (var s in sourcesToDelete)
			{
				_dbContext.SelectionGroupSources.Remove(s);
			}
		}

		/// <summary>
		/// New channels continue the numbering of the selected Source. For example, existing
		/// numbers 1, 2 and 7 give an offset of 7, so the first new channel gets number 8. An empty
		/// channel list starts at 0, so the first new channel gets 1.
		/// </summary>
		private List<Channel> AddNewChannels(Device dev)
		{
			int tagsOffset;
			Source parent = Source;

			if (Source.Channels != null && Source.Channels.Any())
			{
				tagsOffset = Source.Channels.Max(c => c.Number);
			}
			else
			{
				tagsOffset = 0;
			}

			List<Channel> channels = AddNewChannels(dev, parent, tagsOffset);

			if (Source == null)
			{
				Source = parent;
			}

			return channels;
		}

		/// <summary>
		/// Only registers marked selected become channels. Each new channel gets number start+1,
		/// start+2 and so on. The method returns null after reporting an exception, and an empty
		/// list when nothing was selected or every register already exists.
		/// </summary>
		private List<Channel> AddNewChannels(Device dev, Source source, int start)
		{
			var channels = new List<Channel>();
			Channel channel = default(Channel);
			Unit unit = default(Unit);
			Register register = default(Register);
			try
			{
				foreach (Register nextRegister in dev.Registers.Where(r => r.IsSelected))
				{
					var reg = nextRegister;
					channel = null;
					// The duplicate check looks at the channels of the selected Source, not of the
					// source parameter. A register is skipped when a channel with the same
					// register type and address already exists.
					if (Source != null)
					{
						channel = Source.Channels.FirstOrDefault(c => c.RegisterType == reg.RegisterType & c.HoldingRegister == reg.Address);

						if (channel != null)
						{
							continue;
						}
					}

					channel = new Channel();
					start += 1;
					channel.Number = start;
					channel.SourceId = source.Id;
					channel.Tag = reg.Name;
					channel.HoldingRegister = reg.Address;
					channel.RegisterType = reg.RegisterType;
					channel.Description = reg.Description;
					// Unit names longer than 50 characters are cut. For example, a 60-character
					// unit keeps its first 50 characters.
					channel.UnitName = reg.Unit.Length <= 50 ? reg.Unit : reg.Unit.Substring(0, 50);

					if ((int) reg.DataType > 100)
					{
						channel.DataType = ModbusDataTypes.UInt16;
						channel.RegisterType = RegisterTypes.HoldingRegisterSingleBit;
						channel.RegisterBitIndex = (int) reg.DataType - 100;
					}
					else
					{
						channel.DataType = reg.DataType;
						channel.RegisterBitIndex = reg.BitIndex;
					}

					// The unit is matched by abbreviation, with the bit-number unit as the
					// fallback. When neither exists, UnitId keeps its default and BitFlagEnabled
					// ends up false.
					unit = _dbContext.Units.FirstOrDefault(u => u.Abbreviation == reg.Unit);

					if (unit != null)
					{
						channel.UnitId = unit.Id;
					}
					else
					{
						unit = _dbContext.Units.FirstOrDefault(u => u.Abbreviation == Resources.ModbusBitNumberAbbreviation);

						if (unit != null)
						{
							channel.UnitId = unit.Id;
						}
					}

					channel.Active = reg.Active;
					channel.IsContinueIndex = reg.IsContinueReg;
					channel.Continue = reg.Continue;
					// When another register of the device has the continuation address,
					// ContinueDataType is set to this register's own data type.
					if (reg.Continue > 0)
					{
						register = dev.Registers.FirstOrDefault(r => r.Address == reg.Continue);

						if (register != null)
						{
							channel.ContinueDataType = reg.DataType;
						}
					}
					channel.Gain = new Decimal?(0);
					channel.Factor = reg.Factor;
					// The register timeout is multiplied by 1000; for example, 5 becomes 5000.
					channel.Timeout = reg.Timeout * 1000;
					channel.BitFlagEnabled = unit != null && unit.IsBitFlag;
					channel.IsVisible = true;
					channels.Add(channel);
				}
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddChannels, e);
				return null;
			}
			return channels;
		}

		/// <summary>
		/// Builds a new channel with defaults and selects it, but adds it to Source.Channels only
		/// when the details dialog reports success. The number is one above the highest existing
		/// number, or 1 when the source has no channels.
		/// </summary>
		private void AddChannel()
		{
			try
			{
				var defaultUnit = Units.FirstOrDefault(u => u.Abbreviation == Resources.ModbusBitNumberAbbreviation);

				if (defaultUnit == null)
				{
					// Falls back to the first unit in the list when no bit-number unit exists.
					defaultUnit = Units[0];
				}

				Channel channelNew = new Channel();
				channelNew.Source = Source;
				channelNew.Number = Source.Channels.Count != 0 ? Source.Channels.Max(c => c.Number) + 1 : 1;
				channelNew.Tag = "";
				channelNew.Description = "";
				channelNew.UnitName = Resources.ModbusBitNumberAbbreviation;
				channelNew.UnitId = defaultUnit.Id;
				channelNew.Unit = defaultUnit;
				channelNew.OpcItem = "";
				channelNew.Timeout = 5000;
				channelNew.Gain = new Decimal?(0);
				channelNew.Factor = 1d;
				channelNew.RegisterType = RegisterTypes.HoldingRegister;
				channelNew.IsVisible = true;
				channelNew.IsNew = true;

				Channel = channelNew;

				if (_traceEnabled)
				{
					Trace.Source(Resources.ShowDialogEquationBuilder);
				}

				_ag.GetEvent<ShowChannelDetailsEvent>().Publish(new ShowChannelDetailsMessage(AddChannel_Callback));
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddChannel, e);
			}
		}

		/// <summary>
		/// On success the selected channel joins its source and the commands are refreshed. On
		/// failure Channel is cleared, so the discarded channel is no longer referenced and is
		/// never added.
		/// </summary>
		private void AddChannel_Callback(bool result)
		{
			if (_traceEnabled)
			{
				Trace.Source(Resources.ShowDialogEquationBuilder_Result + result);
			}
			if (result)
			{
				_channelsChanged = true;
				Channel.IsNew = false;
				Source.Channels.Add(Channel);
				if (_traceEnabled)
				{
					Trace.Source(Resources.ModelSaving);
				}

				OnPropertyChanged(() => Channel);
				if (_traceEnabled)
				{
					Trace.Source(Resources.ModelSaved);
				}

				// A new channel counts against the license unless the source is an unlimited
				// interface. It counts when the model is empty, when the protocol contains neither
				// interface prog-id, or when the model is virtual.
				if (String.IsNullOrEmpty(Source.Model) || !(Source.Protocol.ToLowerInvariant().Contains(StringResources.IEXAPLUSPROGID) | Source.Protocol.ToLowerInvariant().Contains(StringResources.IEXANGRADDPROGID)) || InterfaceTypes.IsVirtualModel(Source.Model))
				{
					_unsavedPoints += 1;
				}
				if (_traceEnabled)
				{
					Trace.Source(Resources.ModelSaving);
				}

				ShowWizardCommand.RaiseCanExecuteChanged();
				AddChannelCommand.RaiseCanExecuteChanged();
				ApplyCommand.RaiseCanExecuteChanged();
				return;
			}

			Channel = null;
		}

		private void EditChannel()
		{
			try
			{
				_ag.GetEvent<ShowChannelDetailsEvent>().Publish(new ShowChannelDetailsMessage(EditChannel_Callback));
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotEditChannel, e);
			}
		}

		/// <summary>
		/// On success, DetectChanges makes the context notice edits that were made without
		/// notification. On cancel, each modified property is set back to its original value while
		/// this view model's handler is detached, so the revert neither marks data dirty nor
		/// triggers the tag check.
		/// </summary>
		private void EditChannel_Callback(bool result)
		{
			if (result)
			{
				_dbContext.ChangeTracker.DetectChanges();
				OnPropertyChanged(() => Channel);
			}
			else
			{
				if (_channel != null)
				{
					_channel.PropertyChanged -= _channel_PropertyChanged;
				}
				foreach (string propertyName in _dbContext.Entry(Channel).CurrentValues.PropertyNames)
				{
					if (_dbContext.Entry(Channel).Property(propertyName).IsModified)
					{
						_dbContext.Entry(Channel).CurrentValues[propertyName] = _dbContext.Entry(Channel).OriginalValues[propertyName];
					}
				}

				if (_channel != null)
				{
					_channel.PropertyChanged += _channel_PropertyChanged;
				}
			}
			// The channel selection is cleared in both cases, and UnSelectChannelsEvent asks the
			// grid to drop its selected row.
			Channel = null;
			_ag.GetEvent<UnSelectChannelsEvent>().Publish(null);
		}

		private void DeleteChannel()
		{
			var message = new ConfirmationMessage(DeleteChannelRequested_CallBack)
			{
				Title = Resources.Delete, Message = Resources.DeleteChannelFromGroup
			};
			_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
		}

		/// <summary>
		/// Adds a link with the localized default name and location to the selected source and
		/// selects it.
		/// </summary>
		private void AddLink()
		{
			Link link = null;
			try
			{
				link = new Link();
				link.SourceId = Source.Id;
				link.Name = Resources.NewLink;
				link.DirectoryOrUrlSource = Resources.NewLinkLocation;
				Source.Links.Add(link);
				Link = link;
				// Calling the source handler with the description property only sets _dataIsDirty
				// and refreshes Apply; the tree is not marked dirty because Description is not a
				// tree property.
				_source_PropertyChanged(null, new PropertyChangedEventArgs(StringResources.DESCRIPTIONPROPERTY));
				AddLinkCommand.RaiseCanExecuteChanged();
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddLink, e);
			}
		}

		private void DeleteLink()
		{
			var message = new ConfirmationMessage(DeleteLinkRequested_CallBack)
			{
				Title = Resources.Delete, Message = Resources.DeleteLinkQuestion
			};
			_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
		}

		/// <summary>
		/// Needs at least one action, because a new alarm takes the first action's Id as its group.
		/// The priority is one above the channel's highest: for example, priorities 1 and 3 give 4,
		/// and a channel without alarms gives 1.
		/// </summary>
		private void AddAlarm()
		{
			try
			{
				if (Actions == null || Actions.Count == 0)
				{
					_ag.ShowInfoMessage(Resources.Information, Resources.NoAlarmGroupSetting);
					return;
				}

				Alarm alarm = null;
				int prio = 1;
				if (Channel.Alarms != null)
				{
					if (Channel.Alarms.Count > 0)
					{
						prio = Channel.Alarms.Max(a => a.Priority) + 1;
					}
				}

				alarm = new Alarm();
				alarm.SourceId = Source.Id;
				alarm.ChannelNumber = Channel.Number;
				alarm.Priority = prio;
				alarm.AlarmGroupId = Actions[0].Id.ToString(CultureInfo.InvariantCulture);
				alarm.Active = true;
				if (Channel.Alarms == null)
				{
					Channel.Alarms = new ObservableCollection<Alarm>();
				}
				Channel.Alarms.Add(alarm);
				Alarm = alarm;
				// Passing the alarms property through the channel handler sets _dataIsDirty and
				// _channelsChanged, so the next save announces the changed channels.
				_channel_PropertyChanged(null, new PropertyChangedEventArgs(StringResources.ALARMSPROPERTY));
				AddAlarmCommand.RaiseCanExecuteChanged();
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.CannotAddLink, e);
			}
		}

		private void DeleteAlarm()
		{
			var message = new ConfirmationMessage(DeleteAlarmRequested_CallBack)
			{
				Title = Resources.Delete, Message = Resources.DeleteAlarmFromTree
			};
			_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
		}

		#region MenuActions
		/// <summary>
		/// Saves pending work first. A null group, as sent by the menu root, is replaced with the
		/// first group when there is one. Errors are only traced, so a failed selection shows no
		/// message.
		/// </summary>
		private void GroupClicked(Group group)
		{
			try
			{
				bool saved = SaveChanges();
				if (group == null)
				{
					if (Groups != null)
					{
						if (Groups.Any())
						{
							group = Groups.ElementAt(0);
						}
					}
				}

				Source = null;
				Channel = null;
				Link = null;
				ConnectionTestResult = "";
				// Uses the same null-then-direct-field sequence as AddGroup. It makes
				// SelectableGroups recompute for the new group before the setter hooks events and
				// sets Locations.
				Group = null;
				_group = group;
				OnPropertyChanged(() => SelectableGroups);
				_group = null;
				Group = group;

				_rg.RequestNavigate(StringResources.OVERVIEWREGION, ViewNames.SourcesViewName);
				_rg.RequestNavigate(StringResources.DETAILSREGION, ViewNames.GroupDetailsViewName);

				if (group != null)
				{
					// Tree nodes are found by name, so the first group whose name matches is
					// selected.
					ExpandAndSelectTreeItems(group.Name);
				}
			}
			catch (Exception e)
			{
				Trace.Source(Resources.CannotSelectGroup + e.Message);
			}
		}

		/// <summary>
		/// Mirrors GroupClicked for a source. It sets _source directly so SelectableGroups returns
		/// the full group list, then finds the tree node by the "Name - Description" label that
		/// BuildTree uses.
		/// </summary>
		private void SourceClicked(Source source)
		{
			try
			{
				bool saved = SaveChanges();
				Group = null;
				Channel = null;
				Link = null;
				Source = null;
				_source = source;
				OnPropertyChanged(() => SelectableGroups);
				_source = null;
				Source = source;
				ConnectionTestResult = "";
				_rg.RequestNavigate(StringResources.OVERVIEWREGION, ViewNames.SourcesViewName);
				_rg.RequestNavigate(StringResources.DETAILSREGION, ViewNames.SourceDetailsViewName);
				ExpandAndSelectTreeItems(String.Format("{0} - {1}", source.Name, source.Description));
			}
			catch (Exception e)
			{
				Trace.Source(Resources.CannotSelectSource + e.Message);
			}
		}
		#endregion

		/// <summary>
		/// Collapses and deselects the whole tree, then selects the match. A matching group is
		/// expanded, and up to two ancestors are expanded, which covers the two group levels
		/// BuildTree creates. A missing match changes nothing, and a null Tree throws an exception
		/// that is traced.
		/// </summary>
		private void ExpandAndSelectTreeItems(string searchString)
		{
			try
			{
				TreeItem selected = FindTreeItem(TreeItems, searchString);
				if (selected != null)
				{
					CollapseAndUnselectTree(TreeItems);

					selected.IsSelected = true;
					if (selected.DataItem is Group)
					{
						selected.IsExpanded = true;
					}
					if (selected.Parent != null)
					{
						selected.Parent.IsExpanded = true;
						if (selected.Parent.Parent != null)
						{
							selected.Parent.Parent.IsExpanded = true;
						}
					}

					Tree.UpdateLayout();
				}
			}
			catch (Exception e)
			{
				Trace.Source(Resources.CannotSelectExpandSearchTreeItems + e.Message);
			}
		}

		/// <summary>
		/// Searches depth-first: each item is compared before its children, and its children before
		/// its next sibling. The first exact name match is returned. A null list or an empty search
		/// string returns null, as does an exception, which is traced.
		/// </summary>
		private TreeItem FindTreeItem(ObservableCollection<TreeItem> treeItems, string searchString)
		{
			try
			{
				if (treeItems == null || String.IsNullOrEmpty(searchString))
				{
					return null;
				}

				foreach (TreeItem ti in treeItems)
				{
					if (ti.Name == searchString)
					{
						return ti;
					}

					TreeItem foundItem = FindTreeItem(ti.TreeItems, searchString);
					if (foundItem != null)
					{
						return foundItem;
					}
				}
			}
			catch (Exception e)
			{
				Trace.Source(Resources.CannotFindTreeItem + e.Message);
			}
			return null;
		}

		private void CollapseAndUnselectTree(ObservableCollection<TreeItem> treeItems)
		{
			foreach (TreeItem ti in treeItems)
			{
				ti.IsSelected = false;
				ti.IsExpanded = false;
				CollapseAndUnselectTree(ti.TreeItems);
			}
		}

		/// <summary>
		/// The protocol text chooses the test by comparing it, lower-cased, with the protocol
		/// constants. The result is then mapped to a localized message. A result not listed in the
		/// switch leaves ConnectionTestResult empty, because the text was cleared before the test
		/// ran.
		/// </summary>
		private void TestConnection(string protocol)
		{
			try
			{
				IsWaiting = true;
				TestConnectionResult result = TestConnectionResult.Ok;
				ConnectionTestResult = "";
				BeginInvokeOnUiThread(new System.Action(() =>
				{
					try
					{
						var culture = _uc.Resolve<CultureInfo>();
						if (culture != null && !String.IsNullOrEmpty(culture.TwoLetterISOLanguageName))
						{
							DraraLixCultureInfo.SetCurrentCulture(culture.TwoLetterISOLanguageName);
						}

						string lowerProtocol = protocol.ToLowerInvariant();
						if (lowerProtocol == StringResources.MODBUSTCPPROTOCOL)
						{
							result = DeviceIdentification.TestModbusTcpConnection(Source, _ag);
						}
						else if (lowerProtocol == StringResources.MODBUSRTUPROTOCOL)
						{
							result = DeviceIdentification.TestModbusRtuConnection(Source, _ag);
						}
						else if (lowerProtocol == StringResources.OPCPROTOCOL)
						{
							result = DeviceIdentification.TestOpcConnection(Source, _ag);
						}
						else if (lowerProtocol == StringResources.SMARTCONTROLPROTOCOL)
						{
							result = DeviceIdentification.TestSmartcontrolConnection(Source, _ag);
						}
						else if (lowerProtocol == StringResources.SQLPROTOCOL)
						{
							result = ConnectionTester.TestSql(Source, _ag);
						}
						else if (lowerProtocol == StringResources.PINGPROTOCOL)
						{
							result = ConnectionTester.TestPing(Source);
						}

						switch (result)
						{
							case TestConnectionResult.Ok:
								ConnectionTestResult = Resources.TestConnectionOk;
								break;
							case TestConnectionResult.IncorrectSlaveId:
								ConnectionTestResult = Resources.TestIncorrectSlaveId;
								break;
							case TestConnectionResult.IncorrectModel:
								ConnectionTestResult = Resources.TestIncorrectModel;
								break;
							case TestConnectionResult.IncorrectHostname:
								ConnectionTestResult = Resources.TestIncorrectHost;
								break;
							case TestConnectionResult.Failed:
								ConnectionTestResult = Resources.TestConnectionFailed;
								break;
						}
					}
					catch (Exception e)
					{
						_ag.ShowErrorMessage(Resources.ErrorDuringConnectionTest, e);
					}
					finally
					{
						// IsWaiting is cleared in the inner finally because the test runs inside
						// the queued action.
						IsWaiting = false;
					}
				}));
			}
			catch (Exception e)
			{
				_ag.ShowErrorMessage(Resources.ErrorDuringConnectionTest, e);
			}
		}

		/// <summary>
		/// Nothing happens when the source has no ConfigUrl, because the server list is read from
		/// that host.
		/// </summary>
		private void ShowOpcServers()
		{
			if (!String.IsNullOrEmpty(Source.ConfigUrl))
			{
				_ag.GetEvent<ShowOpcServersEvent>().Publish(new SelectOpcServerMessage(Source.ConfigUrl, ShowOpcServers_Callback));
			}
		}

		/// <summary>
		/// Items are cached per source name and fetched again when the list is empty or the channel
		/// belongs to a different source. The fetch runs synchronously between the two IsWaiting
		/// assignments.
		/// </summary>
		private void ShowOpcItems()
		{
			IsWaiting = true;

			if (_opcItems == null || _opcItems.Count == 0 || Channel.Source.Name != _opcItemsSource)
			{
				_opcItems = null;
				_opcItemsSource = "";
				GetOpcServerItems();
			}
			IsWaiting = false;
			if (_opcItems != null)
			{
				if (_opcItems.Count > 0)
				{
					_ag.GetEvent<ShowOpcItemsEvent>().Publish(new SelectOpcItemMessage(ShowOpcItems_Callback));
				}
			}
		}

		/// <summary>
		/// Pings the host for up to 10000 ms before connecting. A failed connection returns with
		/// _opcItems still null, so no list is shown. Any exception, including one from the ping,
		/// is reported as the OPC server being unavailable.
		/// </summary>
		private void GetOpcServerItems()
		{
			Opc.URL url = null;
			try
			{
				url = new Opc.URL(String.Format(StringResources.OPCURLFORMAT, Channel.Source.ConfigUrl, Channel.Source.OpcServer));
				var ping = new Ping();
				PingReply reply = ping.Send(url.HostName, 10000);
				if (reply != null && reply.Status == IPStatus.Success)
				{
					var factory = new OpcCom.Factory();
					var server = new Opc.Da.Server(factory, null);
					server.Connect(url, new Opc.ConnectData(new NetworkCredential()));
					if (!server.IsConnected)
					{
						return;
					}

					// The cache owner is recorded only after a successful connection, so a failed
					// attempt leaves no cached source name.
					_opcItemsSource = Channel.Source.Name;
					_opcItems = new List<OpcListItem>();
					HandleBrowseElement(ref server, "");
					server.Disconnect();
					server.Dispose();
				}
				else
				{
					_ag.ShowInfoMessage(Resources.Information, String.Format(Resources.HostNotReachable, url.HostName));
				}
			}
			catch
			{
				_ag.ShowInfoMessage(Resources.Information, String.Format(Resources.OpcAutomationServerNotAvailable, Channel.Source.OpcServer));
			}
		}

		/// <summary>
		/// Walks the OPC browse tree recursively from the given item name; the empty string starts
		/// at the root. Elements with children are descended into and not added themselves. Leaf
		/// items are appended to _opcItems.
		/// </summary>
		private void HandleBrowseElement(ref Opc.Da.Server server, string itemName)
		{
			var browseFilters = new Opc.Da.BrowseFilters {BrowseFilter = Opc.Da.browseFilter.all};

			Opc.Da.BrowsePosition position;
			Opc.Da.BrowseElement[] brElems = server.Browse(new Opc.ItemIdentifier(itemName), browseFilters, out position);

			foreach (var brElem in brElems)
			{
				if (brElem.HasChildren)
				{
					HandleBrowseElement(ref server, brElem.ItemName);
				}
				else if (brElem.IsItem)
				{
					_opcItems.Add(new OpcListItem {StringValue = brElem.ItemName});
				}
			}
		}

		private void ShowOpcItems_Callback(string opcItem)
		{
			Channel.OpcItem = opcItem;
		}

		/// <summary>
		/// Smartcontrol items are not cached; every call opens a new connection.
		/// </summary>
		private void ShowSmartcontrolItems()
		{
			IsWaiting = true;
			GetSmartcontrolItems();
			IsWaiting = false;
			if (_scItems != null)
			{
				if (_scItems.Count > 0)
				{
					_ag.GetEvent<ShowSmartcontrolItemsEvent>().Publish(new SelectSmartcontrolItemMessage(ShowSmartcontrolItems_Callback));
				}
			}
		}

		/// <summary>
		/// Collects the device's working tables as Id and Name pairs from the connection opened for
		/// the channel's source address, slave id and gateway flag. The finally block closes the
		/// connection when it is still connected, including after an error.
		/// </summary>
		private void GetSmartcontrolItems()
		{
			// The COM object is created from a fixed class id. If that class is not registered,
			// the error is reported by the catch block below.
			Kenwo kenwo = null;
			IKenwoConnection connection = null;

			try
			{
				try
				{
					kenwo = (Kenwo) Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0F5F928E-48AB-11D5-AF2B-008086DDB932")));
					connection = kenwo.OpenKenwoConnectionFromDeviceAddress(Channel.Source.ConfigUrl, Channel.Source.SlaveId, Channel.Source.UseGateway);
					if (connection != null && (bool) connection.IsConnected)
					{
						_scItems = new List<SmartcontrolListItem>();
						WorkingTableSet workingTables = connection.GetWorkingTables();
						for (int i = 0; i < (int) workingTables.Count; i++)
						{
							WorkingTableEntry workingTable = workingTables[i];
							_scItems.Add(new SmartcontrolListItem {Id = (int) workingTable.Number, Name = workingTable.Name});
						}
					}
					else
					{
						_ag.ShowInfoMessage(Resources.Information, String.Format(Resources.SmartcontrolItemsNotAvailable, Channel.Source.Description));
					}
				}
				catch (Exception e)
				{
					_ag.ShowErrorMessage(Resources.CannotReadSmartcontrolItems, e);
				}
			}
			finally
			{
				if (connection != null && (bool) connection.IsConnected)
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// The chosen working table's number becomes the channel number and its name becomes the
		/// description. An id not found in the list is ignored.
		/// </summary>
		private void ShowSmartcontrolItems_Callback(int scItem)
		{
			var item = _scItems.FirstOrDefault(i => i.Id == scItem);

			if (item != null)
			{
				Channel.Number = item.Id;
				Channel.Description = item.Name;
			}
		}

		/// <summary>
		/// Stores the OPC server name chosen in the server list dialog on the selected source.
		/// </summary>
		private void ShowOpcServers_Callback(string opcServerName)
		{
			Source.OpcServer = opcServerName;
		}
		#endregion


		#region Private helpers
		/// <summary>
		/// Subscribes the handlers to whichever entities are current. Calling it twice without
		/// UnhookEvents in between subscribes them twice, and each change is then handled twice.
		/// </summary>
		private void HookEvents()
		{
			if (_group != null)
			{
				_group.PropertyChanged += _group_PropertyChanged;
			}
			if (_source != null)
			{
				_source.PropertyChanged += _source_PropertyChanged;
			}
			if (_channel != null)
			{
				_channel.PropertyChanged += _channel_PropertyChanged;
			}
			if (_link != null)
			{
				_link.PropertyChanged += _link_PropertyChanged;
			}
			if (_alarm != null)
			{
				_alarm.PropertyChanged += _alarm_PropertyChanged;
			}
		}

		private void UnhookEvents()
		{
			if (_group != null)
			{
				_group.PropertyChanged -= _group_PropertyChanged;
			}
			if (_source != null)
			{
				_source.PropertyChanged -= _source_PropertyChanged;
			}
			if (_channel != null)
			{
				_channel.PropertyChanged -= _channel_PropertyChanged;
			}
			if (_link != null)
			{
				_link.PropertyChanged -= _link_PropertyChanged;
			}
			if (_alarm != null)
			{
				_alarm.PropertyChanged -= _alarm_PropertyChanged;
			}
		}

		/// <summary>
		/// Validation properties (Error and HasErrors) are ignored. Every other change marks data
		/// dirty before the specific branches below run.
		/// </summary>
		private void _group_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				if (Group == null || e.PropertyName == StringResources.ERRORPROPERTY || e.PropertyName == StringResources.HASERRORSPROPERTY)
				{
					return;
				}
				_dataIsDirty = true;
				ApplyCommand.RaiseCanExecuteChanged();

				// A duplicate Id is reported and then cleared to an empty string. The branches
				// below are skipped for this change.
				if (e.PropertyName == StringResources.IDPROPERTY)
				{
					IEnumerable<Group> grp = Groups.Where(g => g.Id == Group.Id);
					if (grp.Count() > 1)
					{
						_ag.ShowInfoMessage(Resources.Information, Resources.GroupAlreadyExists);
						Group.Id = "";
						return;
					}
				}
				// These properties change what the tree shows. The method returns here, so the
				// address and coordinate branches do not run for them.
				if (e.PropertyName == StringResources.PARENTIDPROPERTY || e.PropertyName == StringResources.LOCKIDPROPERTY || e.PropertyName == StringResources.DESCRIPTIONPROPERTY || e.PropertyName == StringResources.NAMEPROPERTY)
				{
					_treeViewIsDirty = true;
					return;
				}
				// Any address field change geocodes the whole address synchronously through the
				// Google geocoder. The address is formatted as street,zip, city, country. Only the
				// first result is used, and no result resets both coordinates to 0 and clears the
				// map.
				if (e.PropertyName == StringResources.STREETPROPERTY || e.PropertyName == StringResources.ZIPPROPERTY || e.PropertyName == StringResources.CITYPROPERTY || e.PropertyName == StringResources.COUNTRYPROPERTY)
				{
					GoogleGeoCoder geoCoder = new GoogleGeoCoder();
					string address = String.Format("{0},{1}, {2}, {3}", Group.Street, Group.Zip, Group.City, Group.Country);
					List<GoogleAddress> addresses = geoCoder.GeoCode(address).ToList();

					if (!addresses.Any())
					{
						Group.Lat = 0;
						Group.Long = 0;
						Locations = new ObservableCollection<GeoCoding.Location>();
						return;
					}

					foreach (GoogleAddress result in addresses)
					{
						Group.Lat = result.Coordinates.Latitude;
						Group.Long = result.Coordinates.Longitude;
						Locations = new ObservableCollection<GeoCoding.Location> {new GeoCoding.Location(_group.Lat, _group.Long)};
						break;
					}
				}

				if (e.PropertyName == StringResources.LATPROPERTY || e.PropertyName == StringResources.LONGPROPERTY)
				{
					Locations = new ObservableCollection<GeoCoding.Location> {new GeoCoding.Location(_group.Lat, _group.Long)};
				}

				// Hiding a group asks whether to confirm. DeleteRedGroupChanges_CallBack restores
				// Visible when the answer is not Yes.
				if (e.PropertyName == StringResources.VISIBLEPROPERTY)
				{
					if (Group != null && !Group.Visible)
					{
						var message = new ConfirmationMessage(DeleteRedGroupChanges_CallBack)
						{
							Title = Resources.Delete, Message = Resources.DeleteRedGroupQuestion
						};
						_ag.GetEvent<ConfirmationRequestEvent>().Publish(message);
					}
				}
			}
			catch (Exception exception)
			{
				_ag.ShowErrorMessage(Resources.Information + Resources.DbOperations, exception);
			}
		}

		/// <summary>
		/// Marks data dirty for any non-validation change. Group and Name changes also mark the
		/// tree dirty, and show-in-PQ changes make the next save publish SourcesChangedEvent.
		/// </summary>
		private void _source_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Source == null || e.PropertyName == StringResources.ERRORPROPERTY || e.PropertyName == StringResources.HASERRORSPROPERTY)
			{
				return;
			}
			_dataIsDirty = true;
			ApplyCommand.RaiseCanExecuteChanged();
			if (e.PropertyName == StringResources.GROUPPROPERTY || e.PropertyName == StringResources.NAMEPROPERTY)
			{
				_treeViewIsDirty = true;
			}
			if (e.PropertyName == StringResources.SHOWINPQPROPERTY)
			{
				_showInPqDirty = true;
			}
		}

		private void _channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Channel == null || e.PropertyName == StringResources.ERRORPROPERTY || e.PropertyName == StringResources.HASERRORSPROPERTY)
			{
				return;
			}
			// A new tag is checked against saved channels through a fresh context, so tags that
			// are only pending in _dbContext are not seen. A conflict is reported, and the tag is
			// cleared without marking data dirty.
			if (e.PropertyName == StringResources.TAG)
			{
				using (var db = DraraLixDbContextFactory.Create())
				{
					IQueryable<Channel> channels = db.Channels.Where(c => c.Tag == Channel.Tag && !(c.SourceId == Channel.SourceId && c.Id == Channel.Id));
					if (channels.Any())
					{
						_ag.ShowInfoMessage(Resources.Information, Resources.InterferingTag);
						Channel.Tag = "";
						return;
					}
				}
			}
			_dataIsDirty = true;
			_channelsChanged = true;
			ApplyCommand.RaiseCanExecuteChanged();
		}

		private void _link_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Link == null || e.PropertyName == StringResources.ERRORPROPERTY || e.PropertyName == StringResources.HASERRORSPROPERTY)
			{
				return;
			}
			_dataIsDirty = true;
			ApplyCommand.RaiseCanExecuteChanged();
		}

		private void _alarm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Alarm == null || e.PropertyName == StringResources.ERRORPROPERTY || e.PropertyName == StringResources.HASERRORSPROPERTY)
			{
				return;
			}
			_dataIsDirty = true;
			ApplyCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Publishes the toolbar built by BuildToolbar. If the queued build has not run yet, the
		/// list is still null.
		/// </summary>
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			_ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(_toolbarItems);
		}

		/// <summary>
		/// Returning true makes navigation reuse this instance, so its context and selection
		/// survive moves between views.
		/// </summary>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			// A null payload removes this view's toolbar items when navigating away.
			_ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Publish(null);
		}


		#region Click Events

		/// <summary>
		/// The handlers are detached first so the removal itself does not set flags. The group is
		/// removed from the list and the context and saved at once, and its parent, if any, is
		/// selected afterwards.
		/// </summary>
		private void DeleteGroupRequested_CallBack(DialogResult result)
		{
			if (result == DialogResult.Yes)
			{
				if (_group != null)
				{
					_group.PropertyChanged -= _group_PropertyChanged;
				}
				if (_source != null)
				{
					_source.PropertyChanged -= _source_PropertyChanged;
				}

				Group parent = Group.Parent;
				bool removed = Groups.Remove(Group);
				Group deleted = _dbContext.Groups.Remove(Group);
				Group = null;
				_treeViewIsDirty = true;
				bool saved = SaveChanges();
				OnPropertyChanged(() => Sources);
				if (parent != null)
				{
					GroupClicked(parent);
				}
			}
		}

		/// <summary>
		/// A detached source is attached first so the context can remove it. Its selection group
		/// rows are then removed and the source is deleted and saved. The parent group is
		/// reselected, and SourcesChangedEvent is published with -1.
		/// </summary>
		private void DeleteDeviceRequested_CallBack(DialogResult result)
		{
			if (result == DialogResult.Yes)
			{
				if (_dbContext.Entry(Source).State == EntityState.Detached)
				{
					Source attached = _dbContext.Sources.Attach(Source);
				}

				if (_group != null)
				{
					_group.PropertyChanged -= _group_PropertyChanged;
				}
				if (_source != null)
				{
					_source.PropertyChanged -= _source_PropertyChanged;
				}

				Group parent = Source.Group;
				DeleteFromSelectionGroups(Source.Id);
				bool removed = Sources.Remove(Source);
				Source deleted = _dbContext.Sources.Remove(Source);
				Source = null;
				_treeViewIsDirty = true;
				bool saved = SaveChanges();
				OnPropertyChanged(() => Sources);
				GroupClicked(parent);
				ShowWizardCommand.RaiseCanExecuteChanged();
				AddChannelCommand.RaiseCanExecuteChanged();
				_ag.GetEvent<SourcesChangedEvent>().Publish(new SourcesChangedMessage(-1));
			}
		}


		/// <summary>
		/// The channel's selection group rows are removed in the context, and the channel is taken
		/// out of its source. Nothing is saved here; the change is written by the next Apply or
		/// selection change.
		/// </summary>
		private void DeleteChannelRequested_CallBack(DialogResult result)
		{
			if (result == DialogResult.Yes)
			{
				var deleteChannelsToSelectionGroups = _dbContext.SelectionGroupChannels.Where(c => c.SourceId == Source.Id && c.ChannelId == Channel.Id).ToList();
				foreach (var c in deleteChannelsToSelectionGroups)
				{
					_dbContext.SelectionGroupChannels.Remove(c);
				}

				bool removed = Source.Channels.Remove(Channel);
				Channel = null;
				_channelsChanged = true;
				_dataIsDirty = true;
				ShowWizardCommand.RaiseCanExecuteChanged();
				AddChannelCommand.RaiseCanExecuteChanged();
				ApplyCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// The link is removed from its source and the change waits for the next save. Link itself
		/// stays selected.
		/// </summary>
		private void DeleteLinkRequested_CallBack(DialogResult result)
		{
			if (result == DialogResult.Yes)
			{
				Source.Links.Remove(Link);
				_dataIsDirty = true;
				ApplyCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// The alarm is removed from its channel and deselected, and the change waits for the next
		/// save.
		/// </summary>
		private void DeleteAlarmRequested_CallBack(DialogResult result)
		{
			if (result == DialogResult.Yes)
			{
				Channel.Alarms.Remove(Alarm);
				Alarm = null;
				_dataIsDirty = true;
				ApplyCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Not Yes puts Visible back to true. Yes adds a warning log entry instead. In both cases
		/// the context is saved at once, which also writes any other pending changes, and then
		/// _dataIsDirty is cleared.
		/// </summary>
		private void DeleteRedGroupChanges_CallBack(DialogResult result)
		{
			if (result != DialogResult.Yes)
			{
				if (Group != null)
				{
					Group.Visible = true;
				}
			}
			else
			{
				var logItem = new LogItem
				{
					SessionTime = DateTime.Now,
					Source = StringResources.LOGSOURCE,
					Description = Resources.Question,
					Function = Resources.DisableDeletingGroup,
					Type = LogLevel.Warning,
					Category = LogCategory.System
				};
				_dbContext.Logging.Add(logItem);
			}
			_dbContext.SaveChanges();
			_dataIsDirty = false;
			ApplyCommand.RaiseCanExecuteChanged();
		}

		#endregion

		#endregion
	}
}
