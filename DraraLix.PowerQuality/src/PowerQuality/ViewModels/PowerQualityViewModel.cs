/*
 * Loads the sources flagged as power-quality devices and shown in power quality, then builds a
 * menu tree from them whose entries navigate the power-quality region and publish the chosen
 * source's Id. Edits to the current Source and Channel are tracked through their PropertyChanged
 * events to enable Apply. Ok and Apply save through the shared database context. Cancel drops that
 * context and reloads, which discards pending edits. A time-period selection, with custom dates
 * and times, is turned into the read-only StartDateTime and EndDateTime range, and the data
 * reloads whenever a sources-changed or channels-changed event arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Events;
using DraraLix.Common.Helpers;
using DraraLix.Common.Interfaces;
using DraraLix.Common.Messages;
using DraraLix.DataLayer;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.PowerQuality.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
	public class PowerQualityViewModel : ValidatingViewModel, IPowerQualityViewModel, INavigationAware
	{
		#region Private fields

		/// <summary>
		/// Replaced on every load and on Cancel; the entities in Sources are loaded through it, so
		/// SaveChanges persists edits made to them.
		/// </summary>
		private IDraraLixDbContext _dbContext;
		private XamMenuItem _menuItem;
		private ObservableCollection<Source> _sources;
		private Source _source;
		private Channel _channel;
		private string _selectedReport;

		/// <summary>
		/// Set by the source and channel change handlers and cleared only after a save; it decides
		/// whether ApplyCommand can execute.
		/// </summary>
		private bool _dataIsDirty;

		/// <summary>
		/// Set when a source reports a "Reset" change; SaveChanges rebuilds the menu while it is
		/// true.
		/// </summary>
		private bool _treeViewIsDirty;

		/// <summary>
		/// StartDateTime and EndDateTime hold the computed range; StartDate and EndDate hold the
		/// calendar picks, and StartTime and EndTime hold the time of day used with them.
		/// </summary>
		private DateTime _startDateTime;
		private DateTime _endDateTime;
		private DateTime _startDate;
		private DateTime _endDate;
		private TimePeriodSelection _timePeriodSelection;
		private TimeSpan _startTime;
		private TimeSpan _endTime;
		private bool _adjustTime;

		#endregion Private fields

		public PowerQualityViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
			: base(uc, ag, rg)
		{
			// Until RecalculateSelectedTimePeriod runs, the range is the last seven days, and
			// _endTime is 23:59:59.999, the last millisecond of a day.
			_startDateTime = DateTime.Now.AddDays(-7);
			_endDateTime = DateTime.Now;
			_startDate = DateTime.Now.AddDays(-7);
			_endDate = DateTime.Now;
			_startTime = new TimeSpan(0, 0, 0, 0);
			_endTime = new TimeSpan(0, 23, 59, 59, 999);


			// In the designer, nothing touches the database and no commands or subscriptions are
			// created.
			if (!IsInDesignMode)
			{
				LoadData(null);

				// Commands
				OkCommand = new DelegateCommand(Ok);
				// The predicate only runs when RaiseCanExecuteChanged is called, so every change
				// to _dataIsDirty is followed by that call.
				ApplyCommand = new DelegateCommand(Save, () => _dataIsDirty);
				CancelCommand = new DelegateCommand(Cancel);
				SourceClickedCommand = new DelegateCommand<Source>(SourceClicked);
				FakeClickedCommand = new DelegateCommand<Source>(FakeClicked);
				LoadHistoricalCommand = new DelegateCommand<Source>(LoadHistorical);
				LoadReportsCommand = new DelegateCommand<Source>(LoadReports);
				LoadEventsCommand = new DelegateCommand<Source>(LoadEvents);
				LoadImportExportCommand = new DelegateCommand<Source>(LoadImportExport);
				// Both print commands go to the same handler.
				MenuPrintPowerQualityUsageCommand = new DelegateCommand<SelectionGroup>(LoadPrintPowerQualityReports);
				LoadPrintPowerQualityUsageCommand = new DelegateCommand<SelectionGroup>(LoadPrintPowerQualityReports);

				// Events
				_ag.GetEvent<SourcesChangedEvent>().Subscribe(LoadData);
				_ag.GetEvent<ChannelsChangedEvent>().Subscribe(ChannelsChanged);
			}
		}

		#region Properties

		public XamMenuItem MenuItem
		{
			get { return _menuItem; }
			private set { SetProperty(ref _menuItem, value, "MenuItem"); }
		}

		public ObservableCollection<Source> Sources
		{
			get { return _sources; }
			set { SetProperty(ref _sources, value, "Sources"); }
		}

		public Source Source
		{
			get { return _source; }
			// The PropertyChanged subscription moves from the old source to the new one, so only
			// the current source's edits mark data dirty; the equality check stops the same object
			// from being subscribed twice.
			set
			{
				if (_source == value)
					return;
				if (_source != null)
					_source.PropertyChanged -= _source_PropertyChanged;
				SetProperty(ref _source, value, "Source");
				if (_source != null)
					_source.PropertyChanged += _source_PropertyChanged;
			}
		}

		/// <summary>
		/// Works like Source, but for the current channel and its handler.
		/// </summary>
		public Channel Channel
		{
			get { return _channel; }
			set
			{
				if (_channel == value)
					return;
				if (_channel != null)
					_channel.PropertyChanged -= _channel_PropertyChanged;
				SetProperty(ref _channel, value, "Channel");
				if (_channel != null)
					_channel.PropertyChanged += _channel_PropertyChanged;
			}
		}

		public List<string> Reports
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// When nothing is selected, the getter falls back to the first entry of Reports if that
		/// list has any items.
		/// </summary>
		public string SelectedReport
		{
			get
			{
				if (string.IsNullOrWhiteSpace(_selectedReport))
				{
					if (Reports != null)
					{
						if (Reports.Count() > 0)
							_selectedReport = Reports[0];
					}
				}
				return _selectedReport;
			}
			set { SetProperty(ref _selectedReport, value, "SelectedReport"); }
		}

		/// <summary>
		/// Exposed as an int for binding and cast to the enum. When the value changes,
		/// CalendarsEnabled is raised because it depends on this selection.
		/// </summary>
		public int TimePeriodSelection
		{
			get { return (int)_timePeriodSelection; }
			set
			{
				if (!SetProperty(ref _timePeriodSelection, (TimePeriodSelection)value, "TimePeriodSelection"))
					return;
				OnPropertyChanged(() => CalendarsEnabled);
				RecalculateSelectedTimePeriod();
			}
		}

		public DateTime StartDateTime
		{
			get { return _startDateTime; }
		}

		public DateTime StartDate
		{
			get { return _startDate; }
			set
			{
				if (!SetProperty(ref _startDate, value, "StartDate"))
					return;
				// Keeps start no later than end by moving the end forward; the EndDate setter then
				// moves it to the end of that day.
				if (StartDate > EndDate)
				{
					EndDate = StartDate;
				}
				RecalculateSelectedTimePeriod();
			}
		}

		public TimeSpan StartTime
		{
			get { return _startTime; }
			set
			{
				if (!SetProperty(ref _startTime, value, "StartTime"))
					return;
				RecalculateSelectedTimePeriod();
			}
		}

		public DateTime EndDateTime
		{
			get { return _endDateTime; }
		}

		public DateTime EndDate
		{
			get { return _endDate; }
			set
			{
				if (value == _endDate)
					return;
				// Stores the last millisecond of the chosen day, so picking 5 March 00:00 stores 5
				// March 23:59:59.999.
				_endDate = value.AddHours(23).AddMinutes(59).AddSeconds(59).AddMilliseconds(999);
				OnPropertyChanged(() => EndDate);

				if (StartDate > EndDate)
				{
					// Example: 5 March 23:59:59.999 minus 23:59:59.999 gives 5 March 00:00:00.000,
					// the start of that same day.
					StartDate = EndDate.AddHours(-23).AddMinutes(-59).AddSeconds(-59).AddMilliseconds(-999);	// End date will be 23 hours past start date.
				}
				RecalculateSelectedTimePeriod();
			}
		}

		public TimeSpan EndTime
		{
			get { return _endTime; }
			set
			{
				if (!SetProperty(ref _endTime, value, "EndTime"))
					return;
				RecalculateSelectedTimePeriod();
			}
		}

		/// <summary>
		/// Decides whether preset periods use StartTime and EndTime or whole days.
		/// </summary>
		public bool AdjustTime
		{
			get { return _adjustTime; }
			set
			{
				if (!SetProperty(ref _adjustTime, value, "AdjustTime"))
					return;
				RecalculateSelectedTimePeriod();
			}
		}

		public bool CalendarsEnabled
		{
			get { return _timePeriodSelection == DraraLix.Common.Helpers.TimePeriodSelection.Custom; }
		}
		#endregion Properties

		#region Commands

		public DelegateCommand OkCommand { get; private set; }
		public DelegateCommand ApplyCommand { get; private set; }
		public DelegateCommand CancelCommand { get; private set; }
		public DelegateCommand<Source> SourceClickedCommand { get; private set; }
		public DelegateCommand<Source> FakeClickedCommand { get; private set; }
		public DelegateCommand<Source> LoadHistoricalCommand { get; private set; }
		public DelegateCommand<Source> LoadReportsCommand { get; private set; }
		public DelegateCommand<Source> LoadEventsCommand { get; private set; }
		public DelegateCommand<Source> LoadImportExportCommand { get; private set; }
		public DelegateCommand<SelectionGroup> MenuPrintPowerQualityUsageCommand { get; private set; }
		public DelegateCommand<SelectionGroup> LoadPrintPowerQualityUsageCommand { get; private set; }

		#endregion Commands

		/// <summary>
		/// Creates WPF elements, so it must run on the UI thread; DoLoadData queues it on the
		/// dispatcher. It replaces MenuItem with a new root bound to this view model, then
		/// publishes PowerQualityMenuItemsUpdatedEvent with a null payload.
		/// </summary>
		void BuildMenu()
		{
			XamMenuItem powerQualityItem = new XamMenuItem();
			powerQualityItem.DataContext = this;
			System.Windows.Controls.Image normalImage = new System.Windows.Controls.Image();
			normalImage.Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.Resources;component/Images/Queries.png", UriKind.Absolute));
			powerQualityItem.Icon = normalImage;
			powerQualityItem.Header = Constants.PowerQuality;
			powerQualityItem.Name = "PowerQuality";
			BuildMenuItems(powerQualityItem, Sources);
			MenuItem = powerQualityItem;
			_ag.GetEvent<PowerQualityMenuItemsUpdatedEvent>().Publish(null);
		}

		/// <summary>
		/// Sources with SubstationInstalled true come first, because descending order puts true
		/// before false; ties are ordered by Tag. Each source item gets five sub-items, and each
		/// item carries the source in its Tag. A failure while building one source is reported, and
		/// the loop continues with the next source.
		/// </summary>
		void BuildMenuItems(XamMenuItem menuItem, IList<Source> sources)
		{
			if (sources == null || !sources.Any())
				return;
			foreach (Source s in sources.OrderByDescending(s => s.SubstationInstalled).ThenBy(c => c.Tag))
			{
				try
				{
					XamMenuItem source = new XamMenuItem();
					TextBlock sourceHeader = new TextBlock();
					sourceHeader.Text = s.Tag;
					source.Header = sourceHeader;
					source.Name = "Source";
					source.Command = SourceClickedCommand;
					source.Tag = s;
					XamMenuItem source_Historicals = new XamMenuItem();
					TextBlock historicalHeader = new TextBlock();
					historicalHeader.Text = Constants.Historical;
					source_Historicals.Header = historicalHeader;
					source_Historicals.IsDefault = false;
					source_Historicals.Command = LoadHistoricalCommand;
					source_Historicals.Tag = s;
					source.Items.Add(source_Historicals);
					XamMenuItem source_Reports = new XamMenuItem();
					TextBlock reportsHeader = new TextBlock();
					reportsHeader.Text = Constants.Reports;
					source_Reports.Header = reportsHeader;
					source_Reports.Command = LoadReportsCommand;
					source_Reports.Tag = s;
					source.Items.Add(source_Reports);
					XamMenuItem source_Events = new XamMenuItem();
					TextBlock eventsHeader = new TextBlock();
					eventsHeader.Text = Constants.PowerQualityEvents;
					source_Events.Header = eventsHeader;
					// Events, Import/Export and Print are default entries only for installed
					// substations; Historical is never default, and Reports keeps the control's
					// own setting.
					source_Events.IsDefault = s.SubstationInstalled;
					source_Events.Command = LoadEventsCommand;
					source_Events.Tag = s;
					source.Items.Add(source_Events);
					XamMenuItem source_ImportExport = new XamMenuItem();
					TextBlock importHeader = new TextBlock();
					importHeader.Text = Constants.ImportExport;
					source_ImportExport.Header = importHeader;
					source_ImportExport.IsDefault = s.SubstationInstalled;
					source_ImportExport.Command = LoadImportExportCommand;
					source_ImportExport.Tag = s;
					source.Items.Add(source_ImportExport);
					XamMenuItem source_Print = new XamMenuItem();
					TextBlock printHeader = new TextBlock();
					printHeader.Text = Constants.PrintPowerQualityUsage;
					source_Print.Header = printHeader;
					source_Print.IsDefault = s.SubstationInstalled;
					source_Print.Command = MenuPrintPowerQualityUsageCommand;
					source_Print.Tag = s;
					source.Items.Add(source_Print);
					menuItem.Items.Add(source);
				}
				catch (Exception ex)
				{
					MessageSender.SendErrorMessage(_ag, "Power Quality PowerQualityViewModel.BuildMenuItems()", ex.Message);
				}
			}
		}

		/// <summary>
		/// The work runs through RunInBackground; see DoLoadData.
		/// </summary>
		void LoadData(object ignore)
		{
			RunInBackground(DoLoadData);
		}

		private void ChannelsChanged(ChannelsChangedMessage obj)
		{
			LoadData(null);
		}

		/// <summary>
		/// Selection is cleared and the region navigates back to PowerQualityView only when
		/// SaveChanges returns true.
		/// </summary>
		void Ok()
		{
			try
			{
				if (SaveChanges())
				{
					SelectedReport = null;
					Channel = null;
					_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, "PowerQualityView");
				}
			}
			catch (Exception ex)
			{
				MessageSender.SendException(_ag, Constants.OkFailed, ex);
			}
		}

		void Save()
		{
			// In Power Quality, there are three buttons instead of two. Must have the functionality of 'Apply'.
			SaveChanges();
		}

		/// <summary>
		/// Returns false only when an exception is thrown, which is then reported as SaveFailed.
		/// </summary>
		bool SaveChanges()
		{
			try
			{
				bool saved = _dbContext.SaveChanges() >= 0;
				if (saved)
				{
					// The handlers are detached around DevicesConstantMeasurementChanged so that
					// property changes raised while it runs are not counted as new edits after the
					// dirty flag is cleared.
					if (_source != null)
						_source.PropertyChanged -= _source_PropertyChanged;
					if (_channel != null)
						_channel.PropertyChanged -= _channel_PropertyChanged;

					_dbContext.DevicesConstantMeasurementChanged();

					_dataIsDirty = false;
					ApplyCommand.RaiseCanExecuteChanged();

					if (_source != null)
						_source.PropertyChanged += _source_PropertyChanged;
					if (_channel != null)
						_channel.PropertyChanged += _channel_PropertyChanged;

					if (_treeViewIsDirty)
						BuildMenu();		// If channels or groups have been changed, need to refresh the tree?
				}
				return true;
			}
			catch (Exception ex)
			{
				MessageSender.SendException(_ag, Constants.SaveFailed, ex);
				return false;
			}
		}

		/// <summary>
		/// Pending changes are discarded by dropping the context and loading afresh; the selection
		/// is reset and the view goes back to PowerQualityView.
		/// </summary>
		void Cancel()
		{
			try
			{
				_dbContext = null;
				_dbContext = new DraraLixDbContext();
				LoadData(null);
				SelectedReport = null;
				Channel = null;
				_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, "PowerQualityView");
			}
			catch (Exception ex)
			{
				MessageSender.SendException(_ag, Constants.CancelFailed, ex);
			}
		}

		void SourceClicked(Source source)
		{
		}

		/// <summary>
		/// Navigates the region to the Historical view, then publishes the source's Id; source must
		/// not be null.
		/// </summary>
		void LoadHistorical(Source source)
		{
			_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, ViewType.Historical.ToString());
			_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(source.Id));
		}

		void LoadReports(Source source)
		{
			_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, ViewType.Reports.ToString());
			_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(source.Id));
		}

		/// <summary>
		/// Same order as LoadHistorical: navigate, then publish the Id.
		/// </summary>
		void LoadEvents(Source source)
		{
			_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, ViewType.Events.ToString());
			_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(source.Id));
		}

		void LoadImportExport(Source source)
		{
			_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, ViewType.ImportExport.ToString());
			_ag.GetEvent<CurrentSourceChangedEvent>().Publish(new CurrentSourceChangedMessage(source.Id));
		}

		/// <summary>
		/// Selects the source and reports NoneFound through the exception message path.
		/// </summary>
		void FakeClicked(Source source)
		{
			Source = source;
			MessageSender.SendException(_ag, Constants.NoneFound, new Exception());
		}

		/// <summary>
		/// Clearing SelectedReport lets the getter pick its default again; no source Id is
		/// published here.
		/// </summary>
		void LoadPrintPowerQualityReports(SelectionGroup selectionGroup)
		{
			SelectedReport = null;
			_rg.RequestNavigate(Constants.PowerQualityNavigationRegion, ViewType.Reports.ToString());
		}

		/// <summary>
		/// For a preset period, TimePeriodHelper computes the range, using StartTime and EndTime
		/// only when AdjustTime is set, and the calendar dates are overwritten with the preset's
		/// dates. For Custom, the date part is combined with the time: StartDate 3 March with
		/// StartTime 08:30 gives 3 March 08:30. The fields are written directly, so the setters'
		/// clamping does not run here.
		/// </summary>
		private void RecalculateSelectedTimePeriod()
		{
			if (_timePeriodSelection != DraraLix.Common.Helpers.TimePeriodSelection.Custom)
			{
				if (AdjustTime)
					TimePeriodHelper.TimePeriodSelectionToDateTimeRange(_timePeriodSelection, StartTime, EndTime, out _startDateTime, out _endDateTime);
				else
					TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDateTime, out _endDateTime);
				TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDate, out _endDate);
				OnPropertyChanged(() => StartDate);
				OnPropertyChanged(() => EndDate);
			}
			else
			{
				_startDateTime = _startDate.Date.Add(_startTime);
				_endDateTime = _endDate.Date.Add(_endTime);
			}
			OnPropertyChanged(() => StartDateTime);
			OnPropertyChanged(() => EndDateTime);
		}

		#region Event handlers

		/// <summary>
		/// Changes before the menu exists (MenuItem is null) and changes to Name or
		/// ShowInPowerQuality are ignored; any other change enables Apply.
		/// </summary>
		void _source_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (MenuItem == null || e.PropertyName == "Name" || e.PropertyName == "ShowInPowerQuality")
				return;
			_dataIsDirty = true;
			ApplyCommand.RaiseCanExecuteChanged();
			if (e.PropertyName == "Name" || e.PropertyName == "Reset")
			{
				_treeViewIsDirty = true;
			}
		}

		/// <summary>
		/// Ignores changes while no channel is selected, as well as Name and ShowInPowerQuality
		/// changes.
		/// </summary>
		void _channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Channel == null || e.PropertyName == "Name" || e.PropertyName == "ShowInPowerQuality")
				return;
			_dataIsDirty = true;
			ApplyCommand.RaiseCanExecuteChanged();
		}

		#endregion Event handlers

		#region INavigationAware
		public void OnNavigatedTo(NavigationContext navigationContext)
		{
		}

		/// <summary>
		/// Returning true makes region navigation reuse this instance instead of creating a new
		/// one.
		/// </summary>
		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			return true;
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
		}
		#endregion INavigationAware

		#region IPowerQualityViewModel

		/// <summary>
		/// The explicit interface members pass straight through to the base view model's state.
		/// </summary>
		bool IPowerQualityViewModel.HasErrors
		{
			get { return this.HasErrors; }
		}

		string IPowerQualityViewModel.ErrorMessage
		{
			get { return ErrorMessage; }
		}

		bool IPowerQualityViewModel.IsBusy
		{
			get { return IsBusy; }
			set { IsBusy = value; }
		}

		bool IPowerQualityViewModel.RefreshNeeded
		{
			get { return RefreshNeeded; }
			set { RefreshNeeded = value; }
		}

		#endregion IPowerQualityViewModel

		#region Data loading

		/// <summary>
		/// A new context per load means entities and unsaved edits from the previous one are no
		/// longer used. Sources is set to null before the filtered collection, so bindings see two
		/// changes. The menu is then queued on the UI dispatcher with BeginInvoke, because it
		/// creates WPF elements, and load errors are reported as LoadDataFailed.
		/// </summary>
		private void DoLoadData()
		{
			try
			{
				_dbContext = null;
				_dbContext = new DraraLixDbContext();
				Sources = null;
				Sources = new ObservableCollection<Source>(from s in _dbContext.Sources where s.PowerQualityDevice && s.ShowInPowerQuality select s);
				RefreshNeeded = false;

				Application.Current.Dispatcher.BeginInvoke(new System.Action(BuildMenu));
			}
			catch (Exception ex)
			{
				MessageSender.SendException(_ag, Constants.LoadDataFailed, ex);
			}
		}

		#endregion


	}
}
