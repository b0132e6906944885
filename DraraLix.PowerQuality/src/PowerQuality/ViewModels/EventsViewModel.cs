/*
 * Lists the triggered power-quality events recorded for one chosen source within a date range, and
 * summarises them as a sag/swell count table and a set of ITIC plot points. A source arrives
 * through the CurrentSourceChangedEvent message. That starts a background query that replaces
 * Events, and each replacement rebuilds EventMatrix and IticList. Selecting a grid row sets Event,
 * publishes it, and fetches the scope and phasor data sets that enable the two graph commands.
 * Changing the period selection or either date reloads the list. _dbContext is replaced on every
 * load, and the Event setter reads from it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Windows;
using Infragistics.Controls.Grids;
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
using DraraLix.PowerQuality.Classes;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Resources;
using MessageBox = System.Windows.MessageBox;

namespace DraraLix.PowerQuality.ViewModels
{
    public class EventsViewModel : ValidatingViewModel, PowerQuality.Interfaces.IEventsViewModel, INavigationAware
    {
        /// <summary>
        /// Shared context, recreated by LoadSources and LoadEvents; the Event setter uses it to
        /// look up the selected observation's data source.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        private ObservableCollection<Source> _sources;
        private ObservableCollection<Observation> _events;
        private Source _source;
        private Observation _event;

        private TimePeriodSelection _timePeriodSelection;
        private DateTime _startDateTime;
        private DateTime _endDateTime;

        /// <summary>
        /// Filled on row selection; the show-graph commands can execute only while the matching
        /// list has at least one entry.
        /// </summary>
        private List<DataInfo> _availableScopes;
        private List<DataInfo> _availablePhasors;

        private EventMatrix _eventMatrix;
        private IticList _iticList;
        /// <summary>
        /// Cached on first read by UpperIticLimits and LowerIticLimits and never rebuilt
        /// afterwards.
        /// </summary>
        private List<KeyValuePair<double, double?>> _upperIticLimits;
        private List<KeyValuePair<double, double?>> _lowerIticLimits;

        public EventsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // The default range covers the last seven days up to construction time.
            _startDateTime = DateTime.Now.AddDays(-7);
            _endDateTime = DateTime.Now;

            // In design mode, commands and the source subscription are skipped, so they stay null.
            if (IsInDesignMode)
            {
                return;
            }

            SelectedEventChanged = new DelegateCommand<SelectedRowsCollection>(RowSelectionChanged);
            OkCommand = new DelegateCommand(Ok);
            RefreshCommand = new DelegateCommand(LoadEvents);
            ShowScopeGraphCommand = new DelegateCommand(ShowScopeGraph, () => _availableScopes != null && _availableScopes.Count > 0);
            ShowTenMsGraphCommand = new DelegateCommand(ShowTenMsGraph, () => _availablePhasors != null && _availablePhasors.Count > 0);

            _ag.GetEvent<CurrentSourceChangedEvent>().Subscribe(CurrentSourceChanged);
        }

        public ObservableCollection<Source> Sources
        {
            get { return _sources; }
            private set
            {
                SetProperty(ref _sources, value);
            }
        }

        public ObservableCollection<Observation> Events
        {
            get { return _events; }
            set
            {
                // Assigning a different collection, including null, rebuilds both summaries so
                // they always match the current list.
                if (SetProperty(ref _events, value))
                {
                    FillEventMatrixAndIticList();
                }
            }
        }

        public EventMatrix EventMatrix
        {
            get { return _eventMatrix; }
        }

        public IticList IticList
        {
            get { return _iticList; }
        }

        public Source Source
        {
            get { return _source; }
            private set
            {
                SetProperty(ref _source, value);
            }
        }

        public Observation Event
        {
            get { return _event; }
            set
            {
                if (SetProperty(ref _event, value))
                {
                    // A lookup runs only for an observation with a non-empty file id and
                    // non-negative container and data source ids. Otherwise the new value is kept
                    // without a data source.
                    if (_event != null && _event.FileId != Guid.Empty && _event.ContainerId >= 0 &&
                        _event.DataSourceId >= 0)
                    {
                        Observation @event = Event;
                        // The data source is matched on file, container and id together, and
                        // FirstOrDefault leaves DataSource null when no row matches.
                        DataSource component = _dbContext.DataSources.FirstOrDefault(ds =>
                            ds.FileId == _event.FileId && ds.ContainerId == _event.ContainerId &&
                            ds.Id == _event.DataSourceId);

                        @event.DataSource = component;
                        // Change notifications are raised again after DataSource is attached,
                        // because TriggerChannels depends on it.
                        OnPropertyChanged(() => Event);
                        OnPropertyChanged(() => TriggerChannels);
                    }
                }
            }
        }

        public int TimePeriodSelection
        {
            get { return (int)_timePeriodSelection; }
            set
            {
                // The int from the view is cast to the enum. On a change, the dates are recomputed
                // first and then the list is reloaded once.
                if (SetProperty(ref _timePeriodSelection, (TimePeriodSelection)value))
                {
                    OnPropertyChanged(() => CalendarsEnabled);
                    RecalculateSelectedTimePeriod();
                    LoadEvents();
                }
            }
        }

        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                if (SetProperty(ref _startDateTime, value))
                {
                    // Every distinct date change starts a new background reload.
                    LoadEvents();
                }
            }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set
            {
                if (SetProperty(ref _endDateTime, value))
                {
                    LoadEvents();
                }
            }
        }

        public bool CalendarsEnabled
        {
            get { return _timePeriodSelection == DraraLix.Common.Helpers.TimePeriodSelection.Custom; }
        }

        public List<KeyValuePair<double, double?>> UpperIticLimits
        {
            // Built on first access and reused afterwards.
            get { return _upperIticLimits ?? (_upperIticLimits = IticList.CreateUpperIticLimits()); }
        }

        public List<KeyValuePair<double, double?>> LowerIticLimits
        {
            get { return _lowerIticLimits ?? (_lowerIticLimits = IticList.CreateLowerIticLimits()); }
        }

        public string TriggerChannels
        {
            get
            {
                StringBuilder sb = null;
                ChannelDefinition channel = null;
                if (_event == null || _event.ChannelTriggerIndex == null || _event.DataSource == null ||
                    _event.DataSource.ChannelDefinitions == null)
                {
                    return "";
                }
                sb = new StringBuilder();
                // Names follow the order of ChannelTriggerIndex, and ids with no matching
                // definition are skipped. Example: ids 3 and 7, where only 3 is defined as "Va",
                // give "Va".
                foreach (long channelId in _event.ChannelTriggerIndex)
                {
                    channel =
                        _event.DataSource.ChannelDefinitions.FirstOrDefault(
                            c => c.Id == channelId);
                    if (channel != null)
                    {
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(channel.ChannelName);
                    }
                }
                return sb.ToString();
            }
        }

        public DelegateCommand<SelectedRowsCollection> SelectedEventChanged { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        public DelegateCommand RefreshCommand { get; private set; }

        public DelegateCommand ShowScopeGraphCommand { get; private set; }

        public DelegateCommand ShowTenMsGraphCommand { get; private set; }

        private void CurrentSourceChanged(CurrentSourceChangedMessage mesg)
        {
            DraraLixDbContext dbContext = null;
            try
            {
                // Negative ids are ignored, so the current source and list stay as they are.
                if (mesg.SourceId >= 0)
                {
                    dbContext = new DraraLixDbContext();
                    try
                    {
                        // A short-lived context is used for this lookup and disposed right away.
                        // An unknown id sets Source to null.
                        Source = dbContext.Sources.FirstOrDefault(s => s.Id == mesg.SourceId);
                    }
                    finally
                    {
                        if (dbContext != null)
                        {
                            dbContext.Dispose();
                        }
                    }
                    // Events are reloaded only when the id resolved to a source.
                    if (Source != null)
                    {
                        LoadEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageCannotSetCurrentSource, ex);
            }
        }

        private void LoadSources()
        {
            RunInBackground(() =>
                {
                    try
                    {
                        _dbContext = null;
                        // A new context replaces the shared one, and the Event setter reads from
                        // it later.
                        _dbContext = new DraraLixDbContext();

                        Sources = null;
                        // Only sources flagged both as power-quality devices and as shown in this
                        // module are listed.
                        Sources = new ObservableCollection<Source>(from s in _dbContext.Sources
                                                                   where s.PowerQualityDevice && s.ShowInPowerQuality
                                                                   select s);

                        RefreshNeeded = false;
                    }
                    catch (Exception ex)
                    {
                        MessageSender.SendException(_ag, ModuleStrings.messageCannotLoadEvents, ex);
                    }
                });
        }

        private void LoadEvents()
        {
            RunInBackground(() =>
                {
                    try
                    {
                        // Without a current source nothing is queried, and the previous list
                        // stays.
                        if (Source != null)
                        {
                            // The id is copied into a local so the query uses a plain int value.
                            int sourceId = Source.Id;
                            _dbContext = null;
                            _dbContext = new DraraLixDbContext();

                            // Clearing the selection and list first empties the summaries (the
                            // Events setter rebuilds them) before the query runs.
                            Event = null;
                            Events = null;

                            List<Observation> eventsList =
                              (from e in _dbContext.Observations
                               where (int)e.TriggerMethod == 1 && e.TimeStart >= StartDateTime && e.TimeStart <= EndDateTime &&
                               e.MonitorSetting.DataSource.Container.PqdifFile.SourceId == sourceId
                               select e).ToList();
                            // The new collection passes through the Events setter, which rebuilds
                            // EventMatrix and IticList.
                            Events = new ObservableCollection<Observation>(eventsList);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageSender.SendException(_ag, ModuleStrings.messageCannotLoadEvents, ex);
                    }
                });
        }

        private void RowSelectionChanged(SelectedRowsCollection events)
        {
            try
            {
                // Only the first selected row is used when several are selected.
                if (events != null && events.Count > 0)
                {
                    Event = (Observation)events[0].Data;
                    _ag.GetEvent<CurrentObservationChangedEvent>().Publish(new CurrentObservationChangedMessage(Event));
                    // Both lists are fetched after Event is set, because GetAvailableData reads
                    // the selected observation.
                    _availableScopes = GetAvailableData(true);
                    _availablePhasors = GetAvailableData(false);
                }
                else
                {
                    Event = null;
                    _availableScopes = null;
                    _availablePhasors = null;
                }
                // The graph buttons are re-evaluated against the new lists.
                ShowScopeGraphCommand.RaiseCanExecuteChanged();
                ShowTenMsGraphCommand.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageCannotSetEvent, ex);
            }
        }

        /// <summary>
        /// Runs a raw SQL query on its own context, which is disposed in finally after ToList has
        /// loaded the rows. Data set type 0 gives the scope entries and type 1 the phasor entries,
        /// and both exclude state type 0. Returns null when no event is selected.
        /// </summary>
        private List<DataInfo> GetAvailableData(bool isScope)
        {
            DraraLixDbContext scDb = null;
            try
            {
                if (Event == null)
                    return null;

                scDb = new DraraLixDbContext();
                if (isScope)
                {
                    // Parameter mapping: FileId feeds @eventId, DataSourceId feeds @sourceId,
                    // ContainerId is the run sequence and ObservationSerial the data set sequence.
                    // Rows come back in format sort order.
                    return
                        scDb.Database.SqlQuery<DataInfo>(
                            @"select ms.ID as SettingId, fm.SortOrder as Order, fm.Name, 'Scope' as Type
								from MONITOR_SETTING ms
								inner join METER_DATA_SET mds on ms.METER_DATA_SET_ID = mds.ID
								inner join FORMAT fm on fm.NAME = mds.FORMAT_NAME
								inner join DATASOURCE ds on ds.MONITOR_SETTING_ID = ms.ID
								inner join CONTAINER c on c.ID = ds.CONTAINER_ID
								inner join PQDIFFILE p on p.SOURCEID = c.PQDIFF_FILE_ID
								inner join FILE f on p.SOURCEID = f.ID
								where mds.TYPE = 0 and mds.STATE_TYPE <> 0 and ms.FILE_ID = @eventId and ms.SOURCE_ID = @sourceId and
								c.RUN_SEQUENCE = @run and ds.DATASET_SEQUENCE = @dataset
								order by fm.SortOrder",
                            new SqlParameter("@eventId", _event.FileId), new SqlParameter("@sourceId", _event.DataSourceId),
                            new SqlParameter("@run", _event.ContainerId), new SqlParameter("@dataset", _event.ObservationSerial)).ToList();
                }

                return
                scDb.Database.SqlQuery<DataInfo>(
                    @"select ms.ID as SettingId, fm.SortOrder as Order, fm.Name, 'Phasor' as Type
								from MONITOR_SETTING ms
								inner join METER_DATA_SET mds on ms.METER_DATA_SET_ID = mds.ID
								inner join FORMAT fm on fm.NAME = mds.FORMAT_NAME
								inner join DATASOURCE ds on ds.MONITOR_SETTING_ID = ms.ID
								inner join CONTAINER c on c.ID = ds.CONTAINER_ID
								inner join PQDIFFILE p on p.SOURCEID = c.PQDIFF_FILE_ID
								inner join FILE f on p.SOURCEID = f.ID
								where mds.TYPE = 1 and mds.STATE_TYPE <> 0 and ms.FILE_ID = @eventId and ms.SOURCE_ID = @sourceId and
								c.RUN_SEQUENCE = @run and ds.DATASET_SEQUENCE = @dataset
								order by fm.SortOrder",
                                    new SqlParameter("@eventId", _event.FileId), new SqlParameter("@sourceId", _event.DataSourceId),
                                    new SqlParameter("@run", _event.ContainerId), new SqlParameter("@dataset", _event.ObservationSerial)).ToList();
            }
            finally
            {
                if (scDb != null)
                {
                    scDb.Dispose();
                }
            }
        }

        private void Ok()
        {
            try
            {
                // Leaves this screen by navigating the main region back to the shell home view.
                _rg.RequestNavigate(StringConst.MAINREGION, StringConst.SHELLHOMEVIEW);
            }
            catch (Exception ex)
            {
                MessageSender.SendException(_ag, ModuleStrings.messageTitleError, ex);
            }
        }

        private void RecalculateSelectedTimePeriod()
        {
            // For preset periods, the helper writes the fields through out parameters. This
            // bypasses the date setters, so no extra reloads start. A custom period keeps the
            // current dates.
            if (_timePeriodSelection != DraraLix.Common.Helpers.TimePeriodSelection.Custom)
            {
                TimePeriodHelper.TimePeriodSelectionToDateRange(_timePeriodSelection, out _startDateTime,
                                                                         out _endDateTime);
                OnPropertyChanged(() => StartDateTime);
                OnPropertyChanged(() => EndDateTime);
            }
            OnPropertyChanged(() => StartDateTime);
            OnPropertyChanged(() => EndDateTime);
        }

        private void ShowScopeGraph()
        {
            IScopeAndTenMsViewModel viewModel = null;
            // The title is published first, then the shared graph view model is resolved and told
            // to prepare the scope (true) or 10 ms (false) data.
            _ag.GetEvent<ShowScopeAndTenMsGraphEvent>().Publish(ModuleStrings.screenScopeGraphTitle);
            viewModel = _uc.Resolve<IScopeAndTenMsViewModel>();
            if (viewModel != null)
                viewModel.Prepare(true);
        }

        private void ShowTenMsGraph()
        {
            IScopeAndTenMsViewModel viewModel = null;
            _ag.GetEvent<ShowScopeAndTenMsGraphEvent>().Publish(ModuleStrings.screenTenMsGraphTitle);
            viewModel = _uc.Resolve<IScopeAndTenMsViewModel>();
            if (viewModel != null)
                viewModel.Prepare(false);
        }

        private void FillEventMatrixAndIticList()
        {
            var events = new List<Observation>();
            double baseVoltage, axisFactor;
            double sag = 0, swell = 0, duration = 0;

            // Fresh instances are made on every call, so earlier counts never carry over. They
            // stay empty when the list is null, empty, or its first item has no monitor setting.
            _eventMatrix = new EventMatrix();
            _iticList = new IticList();

            if (Events != null && Events.Count > 0 && Events[0].MonitorSetting != null)
            {
                // Only these disturbance categories are counted; observations in any other
                // category are dropped.
                events =
                    Events.Where(
                        o =>
                        o.DisturbanceCategory == DisturbanceCategory.ShortDuration ||
                        o.DisturbanceCategory == DisturbanceCategory.ShortDurationInstantSag ||
                        o.DisturbanceCategory == DisturbanceCategory.VoltageFluctuation ||
                        o.DisturbanceCategory == DisturbanceCategory.None ||
                        o.DisturbanceCategory == DisturbanceCategory.Transient ||
                        o.DisturbanceCategory == DisturbanceCategory.ShortDurationInstantSwell).ToList();
                // The table and list were already replaced with empty ones, so the view is told
                // before this early return as well.
                if (events.Count == 0)
                {
                    OnPropertyChanged(() => EventMatrix);
                    OnPropertyChanged(() => IticList);
                    return;
                }

                // The nominal voltage of the first observation is used for all events, with 230 V
                // as the fallback when it is missing or not positive.
                baseVoltage = Events[0].MonitorSetting.NominalVoltage != null &&
                              Events[0].MonitorSetting.NominalVoltage > 0 &&
                              Events[0].MonitorSetting.NominalVoltage.HasValue
                                  ? (double)Events[0].MonitorSetting.NominalVoltage
                                  : 230;

                // Converts volts to percent of nominal. Example: at 230 V, 207 V gives 207 ×
                // 0.4348 ≈ 90.
                axisFactor = 100.0 / baseVoltage;

                foreach (Observation @event in events)
                {
                    // Events whose minimum and maximum are both near zero carry no reading and are
                    // skipped.
                    if (Math.Abs(@event.VoltageMin) < 0.001 && Math.Abs(@event.VoltageMax) < 0.001) continue;

                    sag = @event.VoltageMin * axisFactor;

                    swell = @event.VoltageMax * axisFactor;

                    duration = @event.Duration.TotalMilliseconds;

                    // The side with the larger deviation from 100 % decides the class. Example:
                    // 230 V nominal, VoltageMin 115 V and VoltageMax 240 V give sag 50 and swell about 104.3;
                    // 100 - 50 = 50 exceeds 4.3, so the event is counted as a sag in row T3.
                    if (100 - sag > swell - 100)
                    {
                        // Sag bands by remaining voltage: [80,90) is T1, [70,80) T2, [40,70) T3,
                        // [5,40) T4, below 5 T5. A sag of 90 or more matches no band and is not
                        // counted.
                        if (sag >= 80 && sag < 90)
                        {
                            HandleSag(_eventMatrix.Rows.T1, sag, duration);
                        }
                        else if (sag >= 70 && sag < 80)
                        {
                            HandleSag(_eventMatrix.Rows.T2, sag, duration);
                        }
                        else if (sag >= 40 && sag < 70)
                        {
                            HandleSag(_eventMatrix.Rows.T3, sag, duration);
                        }
                        else if (sag >= 5 && sag < 40)
                        {
                            HandleSag(_eventMatrix.Rows.T4, sag, duration);
                        }
                        else if (sag < 5)
                        {
                            HandleSag(_eventMatrix.Rows.T5, sag, duration);
                        }
                    }
                    else
                    {
                        // Swell bands: 120 and above is T1, [110,120) is T2, below 110 is T3. A
                        // value of exactly 110 is caught by the T2 branch first. Equal deviations
                        // on both sides also end up here.
                        if (swell >= 120)
                        {
                            HandleSwell(_eventMatrix.Rows.T1, swell, duration);
                        }
                        else if (swell >= 110 && swell < 120)
                        {
                            HandleSwell(_eventMatrix.Rows.T2, swell, duration);
                        }
                        else if (swell <= 110)
                        {
                            HandleSwell(_eventMatrix.Rows.T3, swell, duration);
                        }
                    }
                }
            }

            OnPropertyChanged(() => EventMatrix);
            OnPropertyChanged(() => IticList);
        }

        /// <summary>
        /// Counts the event in the row's duration bucket and adds an ITIC point (seconds, percent).
        /// Sags below 10 % go to Times10MsList and all others to Times200MsList. Example: 150 ms at
        /// 50 % adds (0.15, 50) to Times200MsList.
        /// </summary>
        private void HandleSag(Times cat, double percentage, double duration)
        {
            SetTime(cat, duration);
            if (percentage < 10.0)
            {
                // The point is added even when SetTime matched no duration bucket.
                _iticList.Times10MsList.Add(new KeyValuePair<double, double>(duration / 1000, percentage));
            }
            else
            {
                _iticList.Times200MsList.Add(new KeyValuePair<double, double>(duration / 1000, percentage));
            }
        }

        private void HandleSwell(Times cat, double percentage, double duration)
        {
            SetTime(cat, duration);
            // Every swell point goes to one list, whatever its duration bucket.
            _iticList.SwellList.Add(new KeyValuePair<double, double>(duration / 1000, percentage));
        }

        private void SetTime(Times cat, double duration)
        {
            // Buckets in ms are [10,200), [200,500), [500,1000), [1000,5000) and [5000,60000].
            // Durations below 10 ms or above 60 s leave the counts unchanged. Example: 8 ms is not
            // counted.
            if (duration >= 10.0 && duration < 200.0)
            {
                cat.Times10Ms = cat.Times10Ms + 1;
            }
            else if (duration >= 200.0 && duration < 500.0)
            {
                cat.Times200Ms = cat.Times200Ms + 1;
            }
            else if (duration >= 500.0 && duration < 1000.0)
            {
                cat.Times500Ms = cat.Times500Ms + 1;
            }
            else if (duration >= 1000.0 && duration < 5000.0)
            {
                cat.Times1000Ms = cat.Times1000Ms + 1;
            }
            else if (duration >= 5000.0 && duration <= 60000.0)
            {
                cat.Times5000Ms = cat.Times5000Ms + 1;
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // LoadSources runs in the background, so this Source check sees the value held before
            // the sources reload.
            LoadSources();
            if (Source != null)
            {
                LoadEvents();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so navigation reuses this instance and its state.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The dates are reset through their setters, which can each start a reload, before
            // Source is cleared. With Source null, OnNavigatedTo loads no events until a source is
            // set again.
            StartDateTime = DateTime.Now.AddDays(-7);
            EndDateTime = DateTime.Now;
            Source = null;
        }

        #region IEventsViewModel impl

        /// <summary>
        /// The explicit interface members forward to the base class members of the same name.
        /// </summary>
        bool PowerQuality.Interfaces.IEventsViewModel.HasErrors
        {
            get
            {
                return HasErrors;
            }
        }

        string PowerQuality.Interfaces.IEventsViewModel.ErrorMessage
        {
            get
            {
                return ErrorMessage;
            }
        }

        bool PowerQuality.Interfaces.IEventsViewModel.IsBusy
        {
            get
            {
                return IsBusy;
            }
            set
            {
                IsBusy = value;
            }
        }

        bool PowerQuality.Interfaces.IEventsViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }

        #endregion
    }
}
