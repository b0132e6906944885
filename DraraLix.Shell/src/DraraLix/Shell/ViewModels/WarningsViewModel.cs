/*
 * Polls the database every 2.5 seconds for unacknowledged log items in three categories (System,
 * Communication, Database) and exposes each as a collection, a count, a counter visibility and a
 * one-character indicator string. The timer handler calls LoadData, which runs its work on the
 * Dispatcher, probes connectivity with a short-lived context, then queries through the shared
 * _dbContext. The three acknowledge commands mark items as acknowledged, either all at once with a
 * SQL update or one by one through _dbContext, and then reload only their own category. The two
 * flags _loadingData and _updatingAcknowledgements keep a reload and an acknowledgement from
 * running over each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Timers;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Constants;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Resources.Resx;
using DraraLix.Shell.Interfaces;


namespace DraraLix.Shell.ViewModels
{
    public class WarningsViewModel : ValidatingViewModel, IWarningsViewModel
    {
        #region data definition

        /// <summary>
        /// Long-lived context that is reused for every query and for SaveChanges, so entities
        /// loaded by LoadData are the ones the per-item acknowledgement edits and saves.
        /// </summary>
        private IDraraLixDbContext _dbContext;
        /// <summary>
        /// This is a System.Timers.Timer, so Elapsed fires off the UI thread. LoadData turns it off
        /// while loading and turns it back on in its finally block, so ticks do not pile up.
        /// </summary>
        private readonly Timer _refreshTimer;
        private ObservableCollection<LogItem> _systemItems;
        private ObservableCollection<LogItem> _communicationItems;
        private ObservableCollection<LogItem> _databaseItems;
        private string _systemBrush;
        private string _communicationBrush;
        private string _databaseBrush;
        /// <summary>
        /// Set while LoadData is filling the collections; AcknowledgeLogItems waits on it before
        /// writing.
        /// </summary>
        private bool _loadingData;
        /// <summary>
        /// Set during an acknowledgement; LoadData returns early while it is true.
        /// </summary>
        private bool _updatingAcknowledgements;

        #endregion

        #region constructors

        public WarningsViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            _dbContext = new DraraLixDbContext();
            AcknowledgeSystemStateMessagesCommand = new DelegateCommand<string>(AcknowledgeSystemStateMessages);
            AcknowledgeCommunicationStateMessagesCommand = new DelegateCommand<string>(AcknowledgeCommunicationStateMessages);
            AcknowledgeDatabaseStateMessagesCommand = new DelegateCommand<string>(AcknowledgeDatabaseStateMessages);

            // Interval is in milliseconds, so this is a 2.5 second poll.
            _refreshTimer = new Timer {Interval = 2500};
            _refreshTimer.Elapsed += refreshTimer_Elapsed;
            _refreshTimer.Enabled = true;
        }

        #endregion

        #region properties

        public ObservableCollection<LogItem> SystemItems
        {
            get { return _systemItems; }
            private set
            {
                // Count and visibility are computed from the collection, so they are only
                // re-raised when the collection reference actually changes.
                if ( !SetProperty(ref _systemItems, value) ) return;
                OnPropertyChanged(() => SystemItemsCount);
                OnPropertyChanged(() => SystemCounterVisibility);
            }
        }

        public ObservableCollection<LogItem> CommunicationItems
        {
            get { return _communicationItems; }
            private set
            {
                if ( !SetProperty(ref _communicationItems, value) ) return;
                OnPropertyChanged(() => CommunicationItemsCount);
                OnPropertyChanged(() => CommunicationCounterVisibility);
            }
        }

        public ObservableCollection<LogItem> DatabaseItems
        {
            get { return _databaseItems; }
            private set
            {
                if ( !SetProperty(ref _databaseItems, value) ) return;
                OnPropertyChanged(() => DatabaseItemsCount);
                OnPropertyChanged(() => DatabaseCounterVisibility);
            }
        }

        public string SystemBrush
        {
            get { return _systemBrush; }
            private set { SetProperty(ref _systemBrush, value); }
        }

        public string CommunicationBrush
        {
            get { return _communicationBrush; }
            private set { SetProperty(ref _communicationBrush, value); }
        }

        public string DatabaseBrush
        {
            get { return _databaseBrush; }
            private set { SetProperty(ref _databaseBrush, value); }
        }

        public int SystemItemsCount
        {
            get { return SystemItems != null ? SystemItems.Count : 0; }
        }

        public int CommunicationItemsCount
        {
            get { return CommunicationItems != null ? CommunicationItems.Count : 0; }
        }

        public int DatabaseItemsCount
        {
            get { return DatabaseItems != null ? DatabaseItems.Count : 0; }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the counter keeps its layout space when the category is
        /// empty.
        /// </summary>
        public Visibility SystemCounterVisibility
        {
            get { return ( (SystemItems != null) && (SystemItems.Count != 0) ) ? Visibility.Visible : Visibility.Hidden; }
        }

        public Visibility CommunicationCounterVisibility
        {
            get { return ( (CommunicationItems != null) && (CommunicationItems.Count != 0) ) ? Visibility.Visible : Visibility.Hidden; }
        }

        public Visibility DatabaseCounterVisibility
        {
            get { return ( (DatabaseItems != null) && (DatabaseItems.Count != 0) ) ? Visibility.Visible : Visibility.Hidden; }
        }

        public DelegateCommand<string> AcknowledgeSystemStateMessagesCommand { get; private set; }
        public DelegateCommand<string> AcknowledgeCommunicationStateMessagesCommand { get; private set; }
        public DelegateCommand<string> AcknowledgeDatabaseStateMessagesCommand { get; private set; }

        #endregion

        #region event handlers        

        /// <summary>
        /// An empty or whitespace load refreshes all three categories. "SystemItems",
        /// "CommunicationItems" or "DatabaseItems" refreshes only that one.
        /// </summary>
        private void LoadData(string load = "")
        {
            // Both early returns happen before the timer is disabled, so polling keeps running
            // while the database is unavailable or an acknowledgement is in progress.
            if ( !_dbContext.IsAvailable() ) return;
            if ( _updatingAcknowledgements ) return;

            _refreshTimer.Enabled = false;
            // The collections are bound to the view, so the whole load runs synchronously on the
            // Dispatcher, and the timer thread blocks until it finishes.
            Dispatcher.Invoke(() =>
                {
                    // This context is only used to check that a connection can be opened. The item
                    // queries below go through _dbContext.
                    using ( var dbCtx = new DraraLixDbContext() )
                    {
                        try
                        {
                            try
                            {
                                dbCtx.Database.Connection.Open();
                                // If the connection is neither connecting nor open, all three
                                // indicators are cleared and the load stops. Because this return
                                // is inside the outer try, the finally still clears _loadingData
                                // and restarts the timer.
                                if ( !( (dbCtx.Database.Connection.State == ConnectionState.Connecting) || (dbCtx.Database.Connection.State == ConnectionState.Open) ) )
                                {
                                    SystemBrush = "";
                                    CommunicationBrush = "";
                                    DatabaseBrush = "";
                                    return;
                                }
                            }
                            catch
                            {
                                SystemBrush = "";
                                CommunicationBrush = "";
                                DatabaseBrush = "";
                                return;
                            }

                            // AcknowledgeLogItems polls this flag from its wait loop.
                            _loadingData = true;

                            /*Load new system messages */
                            if ( ( !_updatingAcknowledgements ) && ( ( String.IsNullOrWhiteSpace(load) ) || ( load == "SystemItems" ) ) )
                            {
                                // Takes the newest 500 unacknowledged items in the category. With
                                // a backlog of 700, SystemItemsCount shows 500.
                                SystemItems = _dbContext.Logging.Where(i => (i.AcknowledgedBy == null) && (i.CategoryValue == (int)LogCategory.System))
                                                                 .OrderByDescending(i => i.Timestamp).Take(500).ToObservableCollection();

                                if ( SystemItems.Any() )
                                {
                                    // The lowest LevelValue is treated as the most critical. If
                                    // that minimum equals LogLevel.Info the indicator is "i";
                                    // Warning and every other level give "!".
                                    int severityOfMostCritical = SystemItems.Min(i => i.LevelValue);
                                    switch ( severityOfMostCritical )
                                    {
                                        case ((int)LogLevel.Info):
                                            SystemBrush = "i";
                                            break;
                                        case ((int)LogLevel.Warning):
                                            SystemBrush = "!";
                                            break;
                                        default:
                                            SystemBrush = "!";
                                            break;
                                    }
                                }
                                else
                                    SystemBrush = "";
                            }

                            /*Load new communication messages*/
                            if ( ( !_updatingAcknowledgements ) && ( ( String.IsNullOrWhiteSpace(load) ) || ( load == "CommunicationItems" ) ) )
                            {
                                // Same query and indicator rules as the system category, filtered
                                // on LogCategory.Communication.
                                CommunicationItems = _dbContext.Logging.Where(i => (i.AcknowledgedBy == null) && (i.CategoryValue == (int)LogCategory.Communication))
                                                                        .OrderByDescending(i => i.Timestamp).Take(500).ToObservableCollection();

                                if ( CommunicationItems.Any() )
                                {
                                    int severityOfMostCritical = CommunicationItems.Min(i => i.LevelValue);
                                    switch ( severityOfMostCritical )
                                    {
                                        case ((int)LogLevel.Info):
                                            CommunicationBrush = "i";
                                            break;
                                        case ((int)LogLevel.Warning):
                                            CommunicationBrush = "!";
                                            break;
                                        default:
                                            CommunicationBrush = "!";
                                            break;
                                    }
                                }
                                else if ( CommunicationItems.Count <= 0 )
                                    CommunicationBrush = "";
                            }

                            /*Load new database messages*/
                            if ( ( !_updatingAcknowledgements ) && ( ( String.IsNullOrWhiteSpace(load) ) || ( load == "DatabaseItems" ) ) )
                            {
                                // Same query and indicator rules as the system category, filtered
                                // on LogCategory.Database.
                                DatabaseItems = _dbContext.Logging.Where(i => (i.AcknowledgedBy == null) && (i.CategoryValue == (int)LogCategory.Database))
                                                                   .OrderByDescending(i => i.Timestamp).Take(500).ToObservableCollection();

                                if ( DatabaseItems.Any() )
                                {
                                    int severityOfMostCritical = DatabaseItems.Min(i => i.LevelValue);
                                    switch ( severityOfMostCritical )
                                    {
                                        case ((int)LogLevel.Info):
                                            DatabaseBrush = "i";
                                            break;
                                        case ((int)LogLevel.Warning):
                                            DatabaseBrush = "!";
                                            break;
                                        default:
                                            DatabaseBrush = "!";
                                            break;
                                    }
                                }
                                else
                                    DatabaseBrush = "";
                            }
                        }
                        catch ( Exception ex )
                        {
                            // A failing query is reported through the event aggregator with a
                            // resource message instead of being thrown to the timer or Dispatcher.
                            _ag.PublicError(ErrorResources.LoadingWarningItemsFailed, ex);
                        }
                        finally
                        {
                            // Runs on every path out of the outer try, including the early
                            // connection returns, so the timer always restarts once the load has
                            // begun.
                            _loadingData = false;
                            _refreshTimer.Enabled = true;
                        }
                    }
                });
        }

        /// <summary>
        /// acknowledgeAll comes from the command parameter. The reload afterwards runs after
        /// AcknowledgeLogItems has cleared _updatingAcknowledgements, so it is not skipped.
        /// </summary>
        private void AcknowledgeSystemStateMessages(string acknowledgeAll)
        {
            AcknowledgeLogItems(SystemItems.ToList(), acknowledgeAll, LogCategory.System);
            LoadData("SystemItems");
        }

        private void AcknowledgeCommunicationStateMessages(string acknowledgeAll)
        {
            AcknowledgeLogItems(CommunicationItems.ToList(), acknowledgeAll, LogCategory.Communication);
            LoadData("CommunicationItems");
        }

        private void AcknowledgeDatabaseStateMessages(string acknowledgeAll)
        {
            AcknowledgeLogItems(DatabaseItems.ToList(), acknowledgeAll, LogCategory.Database);
            LoadData("DatabaseItems");
        }

        /// <summary>
        /// The flag is set first so that no new LoadData starts, and then it waits for any load
        /// already running.
        /// </summary>
        private void AcknowledgeLogItems(IEnumerable<LogItem> logItems, string acknowledgeAll, LogCategory logCategory)
        {
            try
            {
                _updatingAcknowledgements = true;

                int count = 0;
                // Waits at most 25 × 100 ms = 2.5 seconds, one timer interval, for a running load
                // to finish.
                while ( _loadingData && ( count < 25 ) )
                {
                    System.Threading.Thread.Sleep(100);
                    count++;
                }

                // If a load is still running after the wait, nothing is acknowledged. The finally
                // still clears the flag, and the caller's reload shows the items again.
                if ( _loadingData ) return;

                // "1" acknowledges every unacknowledged row of the category in the database,
                // including rows beyond the 500 that were loaded. Any other value acknowledges
                // only the loaded items passed in.
                if ( acknowledgeAll == "1" )
                {
                    string sql = @"UPDATE logitem SET AcknowledgedBy = {0}, AcknowledgedWhen = {1} WHERE (AcknowledgedBy IS NULL) AND (CategoryValue = {2})";
                    // The {0} to {2} placeholders are sent by ExecuteSqlCommand as parameters, not
                    // pasted into the SQL text.
                    int ar = _dbContext.Database.ExecuteSqlCommand(sql, AccountCode.AccountCodeCurrent, TimeStamp.UtcNow, (int)logCategory);
                }
                else
                {
                    foreach ( var logItem in logItems )
                    {
                        // Items that refuse acknowledgement are left unchanged and stay in the
                        // list after the reload.
                        if ( !logItem.CanBeAcknowledged() ) continue;

                        logItem.AcknowledgedBy = AccountCode.AccountCodeCurrent;
                        logItem.AcknowledgedDate = TimeStamp.UtcNow;
                        System.Threading.Thread.Sleep(0);
                    }

                    // One SaveChanges writes all edited items together, because they were loaded
                    // through _dbContext.
                    int ar = _dbContext.SaveChanges();
                }
            }
            catch ( Exception ex )
            {
                // An exception from the wait, the update or the save is reported the same way as a
                // load failure.
                _ag.PublicError(ErrorResources.AcknowledgingWarningItemFailed, ex);
            }
            finally
            {
                _updatingAcknowledgements = false;
            }
        }

        /// <summary>
        /// Each tick reloads all three categories.
        /// </summary>
        private void refreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// These explicit interface members only forward to the inherited base-class members.
        /// </summary>
        bool IWarningsViewModel.HasErrors
        {
            get { return HasErrors; }
        }

        string IWarningsViewModel.ErrorMessage
        {
            get { return ErrorMessage; }
        }

        bool IWarningsViewModel.IsBusy
        {
            get { return IsBusy; }
            set { IsBusy = value; }
        }

        bool IWarningsViewModel.RefreshNeeded
        {
            get { return RefreshNeeded; }
            set { RefreshNeeded = value; }
        }
    }
    #endregion
}
