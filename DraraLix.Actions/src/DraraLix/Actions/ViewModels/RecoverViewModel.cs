/*
 * Lets the user find stretches of time in which a channel of a data source recorded no values, and
 * plan those stretches as recoveries in the database. The user picks a source, one or more of its
 * channels and a date range; CheckTimeLine scans the recorded values of each channel and fills
 * Recoveries with in-memory gap candidates. Selected candidates are saved through the shared
 * _dbContext, and the unprocessed rows are reread into RecoveryList, where they can be refreshed
 * or deleted after a confirmation. Sources and channels are read through short-lived untracked
 * contexts, while planned recoveries come from _dbContext so that the same context can later
 * remove them. Published source and channel change events trigger reloads of the lists they
 * affect.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Windows;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Helpers;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Actions.Interfaces;
using DraraLix.Common;
using DraraLix.Common.Extensions;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.Resources;

namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// View model for the check and repair screen. Commands, lists and event subscriptions are set
    /// up only when the demo license is not valid and the resolved license reports feature 20;
    /// otherwise every command property stays null and nothing is loaded.
    /// </summary>
    public class RecoverViewModel : ValidatingViewModel, IRecoverViewModel
    {
        #region fields

        /// <summary>
        /// Resolved from the container in the constructor; it remains null when the demo license is
        /// valid.
        /// </summary>
        private readonly ProductLicense _license;
        /// <summary>
        /// Long-lived context that holds the planned recoveries as tracked entities, so
        /// RecoverSelected can add to them and DeletePlannedRecoveries can remove them; RefreshData
        /// replaces it with a new instance.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        /// <summary>
        /// Planned recoveries read from the database (rows whose ProcessTime is null), as distinct
        /// from _recoveries, which holds unsaved gap candidates.
        /// </summary>
        private ObservableCollection<Recovery> _recoveryList;
        /// <summary>
        /// Last selection reported by the candidates grid through
        /// OnPossibleRecoveriesSelectionChanged; RecoverSelected reads the Recovery objects from
        /// its rows.
        /// </summary>
        private SelectedRowsCollection _selectedPossibleRecoveryRows;
        /// <summary>
        /// Last selection reported by the planned recoveries grid; DeletePlannedRecoveries reads
        /// from it and its count gates that command.
        /// </summary>
        private SelectedRowsCollection _selectedPlannedRecoveryRows;
        private ObservableCollection<Source> _sources;
        private ObservableCollection<Channel> _channels;
        /// <summary>
        /// Gap candidates built by Check; they exist only in memory until RecoverSelected saves the
        /// selected ones.
        /// </summary>
        private ObservableCollection<Recovery> _recoveries;
        private Source _source;
        private ObservableCollection<Channel> _selectedChannels;
        private DateTime _startDate;
        private DateTime _endDate;

        #endregion

        #region constructors

        public RecoverViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // Default range covers the last 24 hours: from the current time one day back up to
            // now.
            StartDate = DateTime.Now.AddDays(-1);
            EndDate = DateTime.Now;
            _dbContext = new DraraLixDbContext();
            if (!LicenseProvider.IsDemoLicenseValid)
            {
                _license = (ProductLicense)UnityContainer.Resolve(typeof(ProductLicense));
                // Without this feature, none of the commands, lists or subscriptions below are
                // created.
                if (_license.License.IsFeaturePresentEx(20))
                {
                    OnPossibleRecoveriesSelectionChanged = new DelegateCommand<SelectedRowsCollection>(PossibleRecoveriesSelectionChanged);
                    OnPlannedRecoveriesSelectionChanged = new DelegateCommand<SelectedRowsCollection>(PlannedRecoveriesSelectionChanged);
                    // CheckTimeLine is enabled only when a source is chosen and at least one
                    // channel is selected; the Source setter and
                    // SelectedChannels_CollectionChanged raise CanExecuteChanged so this gets
                    // re-evaluated.
                    CheckTimelineCommand = new DelegateCommand(CheckTimeLine, () =>
                        {
                            try
                            {
                                return Source != null && SelectedChannels != null && SelectedChannels.Count > 0;
                            }
                            catch (Exception exception)
                            {
                                exception.ShowException(this);
                                throw;
                            }
                        });
                    // Clearing is enabled only while there are gap candidates to clear.
                    ClearRecoveriesCommand = new DelegateCommand(ClearRecoveries, () =>
                        {
                            return Recoveries != null && Recoveries.Count > 0;
                        });
                    // Saving candidates is enabled only while at least one candidate row is
                    // selected in the grid.
                    RecoverSelectedCommand = new DelegateCommand(RecoverSelected, () =>
                        {
                            return _selectedPossibleRecoveryRows != null && _selectedPossibleRecoveryRows.Count > 0;
                        });
                    RefreshPlannedRecoveriesCommand = new DelegateCommand(RefreshPlannedRecoveries);
                    DeletePlannedRecoveriesCommand = new DelegateCommand(DeletePlannedRecoveries, () =>
                        {
                            return _selectedPlannedRecoveryRows != null && _selectedPlannedRecoveryRows.Count > 0;
                        });
                    OkCommand = new DelegateCommand(Ok);

                    Channels = new ObservableCollection<Channel>();
                    SelectedChannels.CollectionChanged += SelectedChannels_CollectionChanged;
                    Recoveries = new ObservableCollection<Recovery>();
                    // Each add or clear of a candidate re-evaluates whether ClearRecoveriesCommand
                    // can run.
                    Recoveries.CollectionChanged += RecoveryList_CollectionChanged;

                    // Loads sources and planned recoveries once the commands and collections
                    // exist, then subscribes so later source and channel edits elsewhere keep the
                    // lists current.
                    LoadData();

                    EventAggregator.GetEvent<SourcesChangedEvent>().Subscribe(SourcesChanged);
                    EventAggregator.GetEvent<ChannelsChangedEvent>().Subscribe(ChannelsChanged);
                }
            }
        }

        #endregion

        #region properties

        public ObservableCollection<Source> Sources
        {
            get { return _sources; }
            set
            {
                try
                {
                    // CanRecover is derived from the sources, so its change is raised as well, but
                    // only when the reference actually changed.
                    if (!SetProperty(ref _sources, value, "Sources")) return;
                    OnPropertyChanged(() => CanRecover);
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        public ObservableCollection<Channel> Channels
        {
            get { return _channels; }
            set
            {
                try
                {
                    var changed = SetProperty(ref _channels, value, "Channels");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        public ObservableCollection<Recovery> Recoveries
        {
            get { return _recoveries; }
            set
            {
                try
                {
                    var changed = SetProperty(ref _recoveries, value, "Recoveries");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Choosing a source reloads its channels and re-evaluates CheckTimelineCommand; setting
        /// the same source again returns early and reloads nothing.
        /// </summary>
        public Source Source
        {
            get { return _source; }
            set
            {
                try
                {
                    if (!SetProperty(ref _source, value, "Source")) return;
                    LoadChannels();
                    CheckTimelineCommand.RaiseCanExecuteChanged();
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        public ObservableCollection<Channel> SelectedChannels
        {
            get { return _selectedChannels; }
            set
            {
                try
                {
                    var changed = SetProperty(ref _selectedChannels, value, "SelectedChannels");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Start of the range that CheckTimeLine scans; EndDate is its end, capped to the current
        /// time when the scan runs.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                try
                {
                    SetProperty(ref _startDate, value, "StartDate");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                try
                {
                    var changed = SetProperty(ref _endDate, value, "EndDate");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Bound list of planned recoveries; LoadRecoveries replaces it with a new collection, and
        /// callers set it to null first so the view is emptied even if loading returns early.
        /// </summary>
        public ObservableCollection<Recovery> RecoveryList
        {
            get { return _recoveryList; }
            set
            {
                try
                {
                    SetProperty(ref _recoveryList, value, "RecoveryList");
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        public ProductLicense License { get { return _license; } }

        /// <summary>
        /// True when at least one selectable source exists; false while the sources are still null
        /// or when the query returned none.
        /// </summary>
        public bool CanRecover
        {
            get
            {
                try
                {
                    return _sources != null && _sources.Any();
                }
                catch (Exception exception)
                {
                    exception.ShowException(this);
                    throw;
                }
            }
        }

        #endregion

        #region commands

        public DelegateCommand<SelectedRowsCollection> OnPossibleRecoveriesSelectionChanged { get; private set; }
        public DelegateCommand<SelectedRowsCollection> OnPlannedRecoveriesSelectionChanged { get; private set; }
        public DelegateCommand CheckTimelineCommand { get; private set; }

        public DelegateCommand ClearRecoveriesCommand { get; private set; }

        public DelegateCommand RecoverSelectedCommand { get; private set; }

        public DelegateCommand RefreshPlannedRecoveriesCommand { get; private set; }

        public DelegateCommand DeletePlannedRecoveriesCommand { get; private set; }

        public DelegateCommand OkCommand { get; private set; }

        #endregion

        #region methods

        /// <summary>
        /// Discards the current context and reloads sources and planned recoveries through a new
        /// one, so entities tracked by the old context are not reused.
        /// </summary>
        public void RefreshData()
        {
            try
            {
                _dbContext = new DraraLixDbContext();
                LoadData();
            }
            catch (Exception exception)
            {
                exception.ShowException(this);
                throw;
            }
        }

        /// <summary>
        /// The inner catch reports a loading failure as a message and lets the call return; only a
        /// failure of the Database.Exists check reaches the outer catch, which shows and rethrows
        /// it.
        /// </summary>
        private void LoadData()
        {
            Exception loadException = null;
            try
            {
                // If the database does not exist, nothing is loaded and the lists keep their
                // previous values.
                if (!_dbContext.Database.Exists()) return;
                try
                {
                    LoadSources();
                    LoadRecoveries();
                }
                catch (Exception exception)
                {
                    loadException = exception;
                    MessageSender.SendException(EventAggregator, Resources.LoadingDataFailed, loadException);
                }
            }
            catch (Exception exception)
            {
                exception.ShowException(this, loadException);
                throw;
            }
        }

        /// <summary>
        /// Rereads every recovery that has no ProcessTime yet from _dbContext, so the rows in
        /// RecoveryList are tracked by that context and can be removed through it later.
        /// </summary>
        private void LoadRecoveries()
        {
            try
            {
                if (!_dbContext.Database.Exists()) return;
                // The load runs on the dispatcher thread because it replaces a bound collection.
                Dispatcher.Invoke(delegate
                    {
                        var culture = (System.Globalization.CultureInfo)UnityContainer.Resolve(typeof(System.Globalization.CultureInfo));
                        if (culture != null)
                        {
                            // The thread culture is set to the parent of the registered culture;
                            // for example, en-US gives the neutral culture en. The culture is
                            // assigned only when it differs, and is left alone if no culture
                            // resolves.
                            if (!Thread.CurrentThread.CurrentCulture.Equals(culture.Parent))
                                Thread.CurrentThread.CurrentCulture = culture.Parent;
                        }
                        var recoveries = _dbContext.Recoveries.Where(x => x.ProcessTime == null);
                        RecoveryList = new ObservableCollection<Recovery>(recoveries);
                    });
            }
            catch (Exception exception)
            {
                exception.ShowException(this);
                throw;
            }
        }

        /// <summary>
        /// Replaces Sources with a fresh untracked list each time; this also runs on every
        /// SourcesChangedEvent.
        /// </summary>
        private void LoadSources()
        {
            try
            {
                if (!_dbContext.Database.Exists()) return;
                Dispatcher.Invoke(delegate
                    {
                        var culture = (System.Globalization.CultureInfo)UnityContainer.Resolve(typeof(System.Globalization.CultureInfo));
                        if (culture != null)
                        {
                            if (!Thread.CurrentThread.CurrentCulture.Equals(culture.Parent))
                                Thread.CurrentThread.CurrentCulture = culture.Parent;
                        }
                        // Sources are read through a short-lived context without tracking. Only
                        // Smartcontrol and SmartLogger sources are offered.
                        using (var context = new DraraLixDbContext())
                        {
                            Sources = new ObservableCollection<Source>(context.Sources
                                                                               .Where(x => x.TypeValue == (int)SourceType.Smartcontrol ||
                                                                                           x.TypeValue == (int)SourceType.SmartLogger)
                                                                               .AsNoTracking());
                        }
                    });
            }
            catch (Exception exception)
            {
                exception.ShowException(this);
                throw;
            }
        }

        /// <summary>
        /// Loads the channels of the chosen source through a short-lived untracked context;
        /// clearing the source sets Channels to null instead of an empty list.
        /// </summary>
        private void LoadChannels()
        {
            try
            {
                if (!_dbContext.Database.Exists()) return;
                if (Source == null)
                {
                    Channels = null;
                    return;
                }
                Dispatcher.Invoke(delegate
                    {
                        var culture = (System.Globalization.CultureInfo)UnityContainer.Resolve(typeof(System.Globalization.CultureInfo));
                        if (culture != null)
                        {
                            if (!Thread.CurrentThread.CurrentCulture.Equals(culture.Parent))
                                Thread.CurrentThread.CurrentCulture = culture.Parent;
                        }
                        using (var context = new DraraLixDbContext())
                        {
                            var channels =
                                context.Channels.Where(x => x.SourceId == Source.Id).Include(x => x.Source).AsNoTracking();
                            Channels = new ObservableCollection<Channel>(channels);
                        }
                    });
            }
            catch (Exception exception)
            {
                exception.ShowException(this);
                throw;
            }
        }

        /// <summary>
        /// Stores the candidate selection and re-evaluates the commands that depend on it; a
        /// failure here is reported as a message and is not rethrown.
        /// </summary>
        private void PossibleRecoveriesSelectionChanged(SelectedRowsCollection selectedRows)
        {
            Exception loadException = null;
            try
            {
                _selectedPossibleRecoveryRows = selectedRows;
                RecoverSelectedCommand.RaiseCanExecuteChanged();
                ClearRecoveriesCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exception)
            {
                loadException = exception;
                MessageSender.SendException(EventAggregator, Resources.DataSelectionFailed, loadException);
            }
        }

        /// <summary>
        /// Stores the planned recovery selection so that DeletePlannedRecoveries can act on it and
        /// can become enabled.
        /// </summary>
        private void PlannedRecoveriesSelectionChanged(SelectedRowsCollection selectedRows)
        {
            Exception loadException = null;
            try
            {
                _selectedPlannedRecoveryRows = selectedRows;
                DeletePlannedRecoveriesCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exception)
            {
                loadException = exception;
                MessageSender.SendException(EventAggregator, Resources.DataSelectionFailed, loadException);
            }
        }

        /// <summary>
        /// Closes the screen by removing the CheckAndRepair view from the main region; a failure to
        /// remove it is reported as a message.
        /// </summary>
        private void Ok()
        {
            Exception loadException = null;
            try
            {
                try
                {
                    RegionManager.Regions[StringConst.MAINREGION].RemoveView<Views.CheckAndRepair>();
                }
                catch (Exception exception)
                {
                    loadException = exception;
                    MessageSender.SendException(EventAggregator, Resources.RecoveryFailed, loadException);
                }
            }
            catch (Exception exception)
            {
                exception.ShowException(this, loadException);
                throw;
            }
        }

        /// <summary>
        /// Clears old candidates first, so each run shows only the gaps of the current range and
        /// selection.
        /// </summary>
        private void CheckTimeLine()
        {
            Exception loadException = null;
            try
            {
                ClearRecoveries();
                // A range that ends in the future is cut off at now, so time not yet reached is
                // not reported as a gap; for example, an EndDate of tomorrow becomes the current
                // time.
                var endDate = EndDate > DateTime.Now ? DateTime.Now : EndDate;
                // Check queues its additions with BeginInvoke, so while this runs synchronously on
                // the dispatcher the candidates appear only after every channel has been scanned.
                Dispatcher.Invoke(delegate
                    {
                        // Check catches and reports its own errors, so a failing channel does not
                        // stop the scan of the channels after it.
                        foreach (var channel in SelectedChannels)
                            Check(channel, StartDate, endDate);
                    });
            }
            catch (Exception exception)
            {
                loadException = exception;
                MessageSender.SendException(EventAggregator, Resources.RecoveryFailed, loadException);
            }
        }

        /// <summary>
        /// Finds gaps in one channel's recorded values. A gap is any stretch longer than
        /// channel.Interval times the allowed factor, compared in milliseconds. Each gap becomes an
        /// unsaved Recovery candidate that is added to Recoveries on the UI dispatcher.
        /// </summary>
        private void Check(Channel channel, DateTime startDate, DateTime endDate)
        {
            // The allowed factor defaults to 15 when the parameter row is missing or its value
            // does not parse as an integer.
            var maxTimeToReading = 15;
            Parameter checkIntervalParam = null;
            try
            {
                checkIntervalParam = _dbContext.Parameters.FirstOrDefault(x => x.Name == "Max_dobba_mezi_zachycenim");
                if (checkIntervalParam != null)
                {
                    if (!int.TryParse(checkIntervalParam.Value, out maxTimeToReading)) maxTimeToReading = 15;
                }
                else maxTimeToReading = 15;
                // The {0} to {3} placeholders become database parameters in SqlQuery. The ORDER BY
                // on UtcTimestamp is required, because the scan below assumes the values arrive in
                // time order.
                var recordedValues =
                    _dbContext
                        .Database
                        .SqlQuery<RecordedValue>(
                            "Select [Id],[UtcTimestamp],[ChannelId],[SourceId],[Value],[RawValue] from RecordedValue where ChannelId = {0} and SourceId = {1} and UtcTimestamp >= {2} and UtcTimestamp <= {3} order by UtcTimestamp",
                            channel.Id, channel.SourceId, startDate, endDate).ToList();
                // This snapshot is taken before any candidates are queued, and the queued adds run
                // later on the dispatcher, so the duplicate lookups below do not see candidates
                // created in this same call.
                var recoveries = Recoveries.ToArray();
                if (recordedValues.Any())
                {
                    // holdTimestamp marks the end of the last stretch that was covered, starting
                    // at the beginning of the range. Example: with Interval 1000 and factor 15 the
                    // limit is 15000 ms; values at 10:00:00, 10:00:10 and 10:00:40 move the mark
                    // to 10:00:10, then the 30 s jump yields a candidate from 10:00:10 to
                    // 10:00:39.
                    var holdTimestamp = startDate;
                    foreach (var recordedValue in recordedValues)
                    {
                        if ((recordedValue.UtcTimestamp - holdTimestamp).TotalMilliseconds >
                            channel.Interval * maxTimeToReading)
                        {
                            if (
                                recoveries.FirstOrDefault(
                                    r =>
                                    r.ChannelId == channel.Id && r.SourceId == channel.SourceId &&
                                    r.StartDate == startDate && r.EndDate == endDate) == null)
                            {
                                var recovery =
                                    new Recovery
                                    {
                                        Timestamp = DateTime.Now,
                                        ChannelId = channel.Id,
                                        SourceId = channel.SourceId,
                                        StartDate = holdTimestamp,
                                        EndDate = recordedValue.UtcTimestamp.Add(new TimeSpan(0, 0, 0, -1))
                                    };
                                Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { Recoveries.Add(recovery); }));
                                // The mark moves past the gap only when a candidate was created;
                                // if the duplicate lookup matched, it stays where it was.
                                holdTimestamp = recordedValue.UtcTimestamp;
                            }
                        }
                        else holdTimestamp = recordedValue.UtcTimestamp;
                    }
                    // Trailing gap: if the last value is more than the limit before the end of the
                    // range, the stretch from the mark to endDate becomes a candidate as well.
                    if ((endDate - holdTimestamp).TotalMilliseconds > channel.Interval * maxTimeToReading)
                    {
                        if (recoveries.FirstOrDefault(
                                    r =>
                                    r.ChannelId == channel.Id && r.SourceId == channel.SourceId &&
                                    r.StartDate == holdTimestamp && r.EndDate == endDate) == null)
                        {
                            var recovery =
                                new Recovery
                                {
                                    Timestamp = DateTime.Now,
                                    ChannelId = channel.Id,
                                    SourceId = channel.SourceId,
                                    StartDate = holdTimestamp,
                                    EndDate = endDate
                                };
                            Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { Recoveries.Add(recovery); }));
                        }
                    }
                }
                else
                {
                    if (recoveries.FirstOrDefault(
                                    r =>
                                    r.ChannelId == channel.Id && r.SourceId == channel.SourceId &&
                                    r.StartDate == startDate && r.EndDate == endDate) == null)
                    {
                        var recovery =
                                new Recovery
                                {
                                    Timestamp = DateTime.Now,
                                    ChannelId = channel.Id,
                                    SourceId = channel.SourceId,
                                    StartDate = startDate,
                                    EndDate = endDate
                                };
                        Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { Recoveries.Add(recovery); }));
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are reported as a message and swallowed, so CheckTimeLine continues with
                // the next channel.
                MessageSender.SendException(EventAggregator, Resources.RecoveryFailedDOOVIsaved, exception);
            }
        }

        private void ClearRecoveries()
        {
            try
            {
                Recoveries.Clear();
            }
            catch (Exception exception)
            {
                exception.ShowException(this);
                throw;
            }
        }

        /// <summary>
        /// Saves each selected candidate unless it overlaps an unprocessed recovery already stored
        /// for the same source and channel. All additions go into a single SaveChanges call, and
        /// afterwards the planned list is reloaded.
        /// </summary>
        private void RecoverSelected()
        {
            bool exists = false;
            try
            {
                IsBusy = true;
                // Returning here still runs the finally block, so IsBusy is reset.
                if (_selectedPossibleRecoveryRows == null) return;
                var rows = _selectedPossibleRecoveryRows.ToArray();
                foreach (var row in rows)
                {
                    var recovery = (Recovery)row.Data;
                    if (recovery != null)
                    {
                        // Two ranges count as overlapping when the stored start falls inside the
                        // new range, or when the stored range ends after the new start and begins
                        // before the new end. For example, a stored 10:00 to 11:00 against a new
                        // 10:30 to 12:00 matches through the second clause.
                        if (
                            _dbContext.Recoveries.FirstOrDefault(
                                r =>
                                r.ProcessTime == null && r.SourceId == recovery.SourceId &&
                                r.ChannelId == recovery.ChannelId &&
                                (r.StartDate >= recovery.StartDate && r.StartDate <= recovery.EndDate ||
                                 r.EndDate >= recovery.StartDate && r.StartDate <= recovery.EndDate)) == null)
                        {
                            // The time it is planned is set just before the add; ProcessTime stays
                            // null until the service has recovered it, so LoadRecoveries lists it.
                            recovery.Timestamp = DateTime.Now;
                            _dbContext.Recoveries.Add(recovery);
                        }
                        else exists = true;
                    }
                }
                _dbContext.SaveChanges();
                // Empties the bound list before the reload, so it does not keep stale rows if
                // LoadRecoveries returns early.
                RecoveryList = null;
                LoadRecoveries();
                if(exists) MessageSender.SendErrorMessage(EventAggregator, Resources.RecoveryFailedDOOVIsaved, Resources.TimeSpanFromAndToAlreadyExists);
            }
            catch (Exception exception)
            {
                MessageSender.SendException(EventAggregator, Resources.RecoveryFailedDOOVIsaved, exception);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Asks for confirmation through a published ConfirmationMessage; the rows are deleted only
        /// in its callback, and only when the answer is Yes.
        /// </summary>
        private void DeletePlannedRecoveries()
        {
            ConfirmationMessage confirmationMessage = null;
            try
            {
                if (_selectedPlannedRecoveryRows == null) return;
                confirmationMessage = new ConfirmationMessage(result =>
                    {
                        try
                        {
                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                // Each row is removed and saved on its own, so rows deleted before
                                // a failure stay deleted. Removal works because these entities
                                // were loaded and are tracked by _dbContext.
                                foreach (var row in _selectedPlannedRecoveryRows)
                                {
                                    var recovery = (Recovery)row.Data;
                                    if (recovery != null)
                                    {
                                        _dbContext.Recoveries.Remove(recovery);
                                        _dbContext.SaveChanges();
                                    }
                                }
                                // Rebuilds the context and reloads the lists so that the grid
                                // shows what remains after the deletion.
                                RefreshData();
                            }
                        }
                        catch (Exception exception)
                        {
                            MessageSender.SendException(EventAggregator, Resources.RecoveryFailedDOOVIsaved, exception);
                        }
                    }) { Message = Resources.ConfirmDelete, Title = Resources.TitlePleaseVerify };
                EventAggregator.GetEvent<ConfirmationRequestEvent>().Publish(confirmationMessage);
            }
            catch (Exception exception)
            {
                exception.ShowException(this, confirmationMessage);
                throw;
            }
        }

        /// <summary>
        /// Reloads only the planned recoveries from the current context, with IsBusy set during the
        /// load; failures are reported as a message instead of rethrown.
        /// </summary>
        private void RefreshPlannedRecoveries()
        {
            Exception loadException = null;
            try
            {
                IsBusy = true;
                RecoveryList = null;
                LoadRecoveries();
            }
            catch (Exception exception)
            {
                loadException = exception;
                MessageSender.SendException(EventAggregator, Resources.RecoveryFailedDOOVIsaved, loadException);
            }
            finally
            {
                IsBusy = false;
            }
        }
        
        /// <summary>
        /// The source list is always reloaded; channels are reloaded only when the changed source
        /// is the one currently chosen.
        /// </summary>
        private void SourcesChanged(SourcesChangedMessage message)
        {
            try
            {
                LoadSources();
                if (Source != null)
                {
                    if (message.SourceId == Source.Id) LoadChannels();
                }
            }
            catch(Exception exception)
            {
                exception.ShowException(this, message);
                throw;
            }
        }

        /// <summary>
        /// Channel edits matter only for the chosen source; changes to other sources are ignored.
        /// </summary>
        private void ChannelsChanged(ChannelsChangedMessage message)
        {
            try
            {
                if (Source != null)
                {
                    if (message.SourceId == Source.Id) LoadChannels();
                }
            }
            catch (Exception exception)
            {
                exception.ShowException(this, message);
                throw;
            }
        }

        /// <summary>
        /// Handler for the Recoveries collection; each change re-evaluates whether
        /// ClearRecoveriesCommand can run.
        /// </summary>
        private void RecoveryList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                ClearRecoveriesCommand.RaiseCanExecuteChanged();             
            }
            catch (Exception exception)
            {
                exception.ShowException(this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Keeps the check command's enabled state in step with how many channels are selected.
        /// </summary>
        private void SelectedChannels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                CheckTimelineCommand.RaiseCanExecuteChanged();
            }
            catch (Exception exception)
            {
                exception.ShowException(this, sender, e);
                throw;
            }
        }

        #endregion

        #region IRecoverViewModel
        /// <summary>
        /// The explicit interface members pass straight through to the inherited HasErrors,
        /// ErrorMessage, IsBusy and RefreshNeeded, adding only the show-and-rethrow error handling.
        /// </summary>
        bool IRecoverViewModel.HasErrors
        {
            get
            {
                try
                {
                    return HasErrors;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this);
                    throw;
                }
            }
        }

        string IRecoverViewModel.ErrorMessage
        {
            get
            {
                try
                {
                    return ErrorMessage;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this);
                    throw;
                }
            }
        }

        bool IRecoverViewModel.IsBusy
        {
            get
            {
                try
                {
                    return IsBusy;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    IsBusy = value;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        bool IRecoverViewModel.RefreshNeeded
        {
            get
            {
                try
                {
                    return RefreshNeeded;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    RefreshNeeded = value;
                }
                catch (Exception exception)
                {
                    exception.ShowException(this, value);
                    throw;
                }
            }
        }

        #endregion

        /// <summary>
        /// The name the check and repair screen is registered and navigated to under.
        /// </summary>
        public const string Progid = "CheckAndRepairSection";

        private IUnityContainer UnityContainer { get { return _uc; } }

        private IEventAggregator EventAggregator { get { return _ag; } }

        private IRegionManager RegionManager { get { return _rg; } }

    }
}
