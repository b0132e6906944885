/*
 * Manages the list of SCADA screens held in an Entity Framework context. It loads the screens
 * sorted by name, tracks one selected screen, and adds, copies, deletes and saves screens through
 * Prism commands. Selection arrives from the grid's selected rows or from a
 * CurrentScreenChangedEvent, and both paths go through the Screen setter, which moves the change
 * handler to the new screen and refreshes the commands' enabled states. Edits to the selected
 * screen set a dirty flag that enables Save, and Save and Cancel clear it. Add and Copy open a
 * details dialog whose callback decides whether the new screen is stored, and Delete waits for a
 * confirmation reply before removing anything.
 */
namespace DraraLix.Scada.ViewModels
{
    using Classes;
    using Interfaces;
    using Common.BaseClasses;
    using Common.Events;
    using Common.Messages;
    using System;
    using DraraLix.Common.ExtensionMethods;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Windows;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Unity;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Threading;
    using System.ComponentModel;
    using System.Globalization;
    using Infragistics.Controls.Grids;
    using Xceed.Wpf.Toolkit;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.DataLayer.EfClasses;
    using System.Collections.Generic;
    using Resources = DraraLix.Resources.Scada;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using DraraLix.Scada.Controls;
    using DraraLix.Licensing;
    using System.Xml.Serialization;

    public class ScreensViewModel : ValidatingViewModel, IScreensViewModel, INavigationAware
    {
        #region Fields

        /// <summary>
        /// Shared by loading, saving, deleting and the popup-graph lookups. ReloadData and Cancel
        /// replace it with a new context, which drops every add, delete and edit the old context
        /// was still tracking.
        /// </summary>
        protected DraraLixDbContext _dbContext;
        protected ProductLicense _license;

        private ObservableCollection<Screen> _screens;
        private Screen _screen;
        private ScadaControl _selectedScreenControl;
        /// <summary>
        /// Set by Screen_PropertyChanged and read by SaveCommand's CanExecute. Save clears it even
        /// when the database does not exist, and Cancel clears it as well.
        /// </summary>
        protected Boolean _dataIsDirty = false;

        #endregion
        #region Constructor

        public ScreensViewModel(IUnityContainer uc,
            IEventAggregator ag,
            IRegionManager rg)
            : base(uc, ag, rg)
        {
            _license = _uc.Resolve<ProductLicense>();
            _dbContext = new DraraLixDbContext();

            this.LoadData();

            // In design mode the constructor stops here, so no commands are created and no event
            // subscription is made.
            if (IsInDesignMode) return;

            // Copy and Delete are enabled only while a screen is selected, and Save only while the
            // data is dirty. The Screen setter raises CanExecuteChanged so the buttons follow the
            // selection.
            this.SelectedScreenChanged = new DelegateCommand<SelectedRowsCollection>(this.RowSelectionChanged);
            this.CopyScreenCommand = new DelegateCommand(this.CopyScreen, () => { return Screen != null; });
            this.AddScreenCommand = new DelegateCommand(this.AddScreen);
            this.DeleteScreenCommand = new DelegateCommand(this.DeleteScreen, () => { return Screen != null; });
            this.OkCommand = new DelegateCommand(this.Ok);
            this.SaveCommand = new DelegateCommand(this.Save, () => _dataIsDirty);
            this.CancelCommand = new DelegateCommand(this.Cancel);
            this.ShowPopupGraphCommand = new DelegateCommand(ShowPopupGraph);

            // Selection made elsewhere arrives through this event and is handled by
            // CurrentScreenChanged.
            _ag.GetEvent<CurrentScreenChangedEvent>().Subscribe(CurrentScreenChanged);

        }
        #endregion
        #region Properties

        /// <summary>
        /// Screens
        /// </summary>
        public ObservableCollection<Screen> Screens
        {
            get { return _screens; }
            set
            {
                // SetProperty returns false when the value is equal, so Ok's enabled state is
                // refreshed only on a real change.
                if (!SetProperty(ref _screens, value, nameof(Screens)))
                    return;

                this.OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Screen
        /// </summary>
        public Screen Screen
        {
            get { return _screen; }
            set
            {
                // Reference comparison, so selecting the same instance again does nothing and the
                // handler is never attached twice.
                if (_screen == value)
                    return;

                // Detaching here means that edits to a screen after it is deselected no longer
                // mark the data dirty.
                if (_screen != null)
                    _screen.PropertyChanged -= Screen_PropertyChanged;

                _screen = value;

                if (_screen != null)
                    _screen.PropertyChanged += Screen_PropertyChanged;

                // A null property name tells WPF bindings that every property changed, so all
                // views bound to this model re-read their values.
                OnPropertyChanged((string)null);

                this.OkCommand.RaiseCanExecuteChanged();
                this.SaveCommand.RaiseCanExecuteChanged();
                this.CopyScreenCommand.RaiseCanExecuteChanged();
                this.CancelCommand.RaiseCanExecuteChanged();
                this.DeleteScreenCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The logic files chosen in the screen configuration and details views.
        /// </summary>
        public LogicsViewModel LogicsViewModel { get; } = new LogicsViewModel();

        public ScadaControl SelectedScreenControl
        {
            get { return _selectedScreenControl; }
            set { SetProperty(ref _selectedScreenControl, value, nameof(SelectedScreenControl)); }
        }

        #endregion
        #region SelectedScreenChanged

        private DelegateCommand<SelectedRowsCollection> _SelectedScreenChanged;
        public DelegateCommand<SelectedRowsCollection> SelectedScreenChanged
        {
            get { return _SelectedScreenChanged; }
            private set { _SelectedScreenChanged = value; }
        }

        #endregion
        #region OkCommand

        private DelegateCommand _OkCommand;
        public DelegateCommand OkCommand
        {
            get { return _OkCommand; }
            private set { _OkCommand = value; }
        }

        #endregion
        #region CopyScreenCommand

        private DelegateCommand _CopyScreenCommand;
        public DelegateCommand CopyScreenCommand
        {
            get { return _CopyScreenCommand; }
            private set { _CopyScreenCommand = value; }
        }

        #endregion
        #region SaveCommand

        private DelegateCommand _SaveCommand;
        public DelegateCommand SaveCommand
        {
            get { return _SaveCommand; }
            private set { _SaveCommand = value; }
        }

        #endregion
        #region CancelCommand

        private DelegateCommand _CancelCommand;
        public DelegateCommand CancelCommand
        {
            get { return _CancelCommand; }
            private set { _CancelCommand = value; }
        }

        #endregion
        #region AddScreenCommand

        private DelegateCommand _AddScreenCommand;
        public DelegateCommand AddScreenCommand
        {
            get { return _AddScreenCommand; }
            private set { _AddScreenCommand = value; }
        }

        #endregion
        #region DeleteScreenCommand

        private DelegateCommand _DeleteScreenCommand;
        public DelegateCommand DeleteScreenCommand
        {
            get { return _DeleteScreenCommand; }
            private set { _DeleteScreenCommand = value; }
        }

        #endregion
        #region ShowPopupGraphCommand

        private DelegateCommand _ShowPopupGraphCommand;
        public DelegateCommand ShowPopupGraphCommand
        {
            get { return _ShowPopupGraphCommand; }
            private set { _ShowPopupGraphCommand = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Fills Screens from _dbContext, or returns early and leaves Screens as it was when the
        /// database does not exist. Errors are logged rather than thrown.
        /// </summary>
        private void LoadData()
        {
            if (!_dbContext.Database.Exists()) return;

            // Invoke on the calling thread's own dispatcher runs the body synchronously, so
            // Screens is set before LoadData returns.
            Dispatcher.CurrentDispatcher.Invoke((System.Action)(() =>
            {
                try
                {
                    // erforderlich, da mit asynchronem Aufruf die Culture Info im aufrufenden Thread verloren geht!
                    CultureInfo ci = _uc.Resolve(typeof(CultureInfo)) as CultureInfo;
                    // The culture is applied only when the container returns a CultureInfo and
                    // that culture differs from the thread's current UI culture.
                    if (ci != null)
                    {
                        if (ci != System.Threading.Thread.CurrentThread.CurrentUICulture)
                            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
                    }

                    // Clearing first and then assigning a new collection makes bindings see two
                    // changes, so a grid bound to the old list rebinds even when the contents
                    // match.
                    this.Screens = null;
                    // Load brings every screen into the context's tracking. Later Add, Remove and
                    // SaveChanges calls therefore act on entities that this context owns. Sorting
                    // by name happens in memory after ToList.
                    _dbContext.Screens.Load();
                    this.Screens = new ObservableCollection<Screen>(_dbContext.Screens.ToList().OrderBy(s => s.Name));
                }
                catch (Exception ex)
                {
                    _ag.ShowLogMessage("Error while loading the screens.", ex);
                }
            }));
        }

        /// <summary>
        /// The new context starts with nothing tracked, and LoadData then fills it again, so any
        /// unsaved changes are dropped.
        /// </summary>
        protected void ReloadData()
        {
            _dbContext = new DraraLixDbContext();
            this.LoadData();
        }

        /// <summary>
        /// A null message leaves the selection unchanged, and an id of zero or less clears it. Any
        /// other id is loaded from a short-lived context, and every failure path clears the
        /// selection.
        /// </summary>
        private void CurrentScreenChanged(CurrentScreenChangedMessage mesg)
        {
            if (mesg != null)
            {
                if (mesg.ScreenId > 0)
                {
                    try
                    {
                        using (var _ndbContext = new DraraLixDbContext())
                        {
                            // Include loads ScreenElements eagerly because the context is disposed
                            // right after this line. FirstOrDefault returns null when no screen
                            // has the id, which clears the selection.
                            this.Screen = _ndbContext.Screens.Include(s => s.ScreenElements).FirstOrDefault(s => s.Id == mesg.ScreenId);
                        }
                    }
                    catch (System.Data.Entity.Core.EntityException ex)
                    {
                        // EntityExceptions are logged only when they wrap a SqlException, using
                        // the combined messages. Other EntityExceptions only clear the selection.
                        if (ex.InnerException is SqlException)
                        {
                            _ag.ShowLogMessage(Resources.CONST_MESSAGE_SQL_EXCEPTION_OCCURRED, (ex.InnerException).CombineExceptionMessages());
                        }
                        this.Screen = null;
                    }
                    catch (Exception newEx)
                    {
                        _ag.ShowLogMessage(Resources.CONST_MESSAGE_ERROR_OCCURRED, newEx);

                        this.Screen = null;
                    }
                }
                else
                    this.Screen = null;
            }
        }

        /// <summary>
        /// Only the first selected row is used. For example, with three rows selected the selection
        /// becomes the data item of row 0, while a null or empty collection clears the selection. A
        /// data item that is not a Screen makes the cast throw, and the error is logged while the
        /// current selection stays in place.
        /// </summary>
        private void RowSelectionChanged(SelectedRowsCollection screen)
        {
            try
            {
                if (screen != null)
                {
                    if (screen.Count > 0)
                    {
                        this.Screen = (Screen)screen[0].DataItem;
                        return;
                    }
                }
                this.Screen = null;
            }
            catch (Exception ex)
            {
                _ag.ShowLogMessage(Resources.CONST_SCADA_CHANGE_SELECTION_ERROR, ex);
            }
        }

        /// <summary>
        /// Builds an unsaved copy whose Name and Description get the copy suffix appended, and
        /// whose layout and controls are assigned from the selected screen. Id is left unset. The
        /// copy reaches the context only if the details dialog returns true.
        /// </summary>
        private void CopyScreen()
        {
            Screen screenCopy = null;
            screenCopy = new Screen
            {
                Name = this.Screen.Name + Resources.CONST_COPY_SUFFIX,
                Description = this.Screen.Description + Resources.CONST_COPY_SUFFIX,
                LayoutDocument = this.Screen.LayoutDocument,
                Controls = this.Screen.Controls
            };

            // Pending changes are saved while the original is still selected, before the copy
            // replaces it and before the dirty flag is reset.
            if (_dbContext.Database.Exists()) this.Save();

            this.Screen = screenCopy; 
            this.OkCommand.RaiseCanExecuteChanged();

            // Add_Callback receives the dialog's result, and AddScreen uses the same callback.
            _ag.GetEvent<ShowScreenDetailsEvent>().Publish(new ShowScreenDetailsMessage(this.Add_Callback));
        }

        private void AddScreen()
        {
            if (_dbContext.Database.Exists()) this.Save();

            // The default name is made of two resource strings on separate lines.
            this.Screen = new Screen
            {
                Name = Resources.CONST_NAME + Environment.NewLine + Resources.CONST_NAME_SUFFIX,
            };
            this.OkCommand.RaiseCanExecuteChanged();

            _ag.GetEvent<ShowScreenDetailsEvent>().Publish(new ShowScreenDetailsMessage(this.Add_Callback));
        }

        /// <summary>
        /// On true, the screen is added to the visible list and to the context before Save, so
        /// SaveChanges inserts it. A refresh event is then published for other views. On false, the
        /// selection is cleared and the screen, never added to the context, is simply dropped.
        /// </summary>
        private void Add_Callback(Boolean result)
        {
            if (result)
            {
                this.Screens.Add(this.Screen);
                _dbContext.Screens.Add(this.Screen);

                // The collection instance is unchanged, so this only prompts bindings to re-read
                // Screens after the Add above.
                OnPropertyChanged(() => this.Screens);

                this.Save();

                _ag.GetEvent<RefreshScreensEvent>().Publish(null);
            }
            else
            {
                this.Screen = null;
            }
        }

        /// <summary>
        /// Save logs its own errors, so this catch covers the notification and the navigation back
        /// to the main SCADA view.
        /// </summary>
        private void Ok()
        {
            try
            {
                this.Save();

                OnPropertyChanged((string)null);
                this.Screen = null;

                _rg.RequestNavigate(DraraLix.Scada.Resources.ApplicationResources.MainRegion, DraraLix.Scada.Resources.ApplicationResources.ScadaViewName);
            }
            catch (Exception ex)
            {
                _ag.ShowLogMessage(Resources.CONST_MESSAGE_ERROR_OCCURRED, ex);
            }
        }

        /// <summary>
        /// SaveChanges runs only when the database exists, but the dirty flag is cleared in either
        /// case. If SaveChanges throws, the catch skips the reset, so the flag stays set and Save
        /// remains enabled.
        /// </summary>
        private void Save()
        {
            try
            {
                if (_dbContext.Database.Exists())
                {
                    _dbContext.SaveChanges();
                }
                this._dataIsDirty = false;
                this.SaveCommand.RaiseCanExecuteChanged();
            }
            catch (Exception ex)
            {
                _ag.ShowLogMessage(Resources.CONST_MESSAGE_CHANGES_NOT_SAVED, ex);
            }
        }

        private void Cancel()
        {
            try
            {
                // The context must be replaced before LoadData so that the list is read into the
                // fresh context rather than the one holding the discarded changes.
                _dbContext = new DraraLixDbContext();

                _dataIsDirty = false;
                this.SaveCommand.RaiseCanExecuteChanged();

                this.LoadData();

                OnPropertyChanged((string)null);

                this.Screen = null;

                _rg.RequestNavigate(DraraLix.Scada.Resources.ApplicationResources.MainRegion, DraraLix.Scada.Resources.ApplicationResources.ScadaViewName);
            }
            catch (Exception ex)
            {
                _ag.ShowLogMessage(Resources.CONST_ERROR_READING_DATA, ex);
            }
        }

        /// <summary>
        /// Publishes a confirmation request, and the callback acts on whatever screen is selected
        /// when the answer arrives.
        /// </summary>
        private void DeleteScreen()
        {
            ConfirmationMessage deleteScreenRequest = null;
            deleteScreenRequest = new ConfirmationMessage((result) =>
            {
                // Any answer other than Yes leaves both the list and the context untouched. On
                // Yes, the screen is removed from the list and from the context, and the deletion
                // is written by Save.
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // remove current from memory
                    this.Screens.Remove(this.Screen);
                    // remove current from database
                    _dbContext.Screens.Remove(this.Screen);
                    this.Save();
                    OnPropertyChanged(() => this.Screens);

                    _ag.GetEvent<RefreshScreensEvent>().Publish(null);
                }

            });

            deleteScreenRequest.Title = Resources.CONST_CAPTION_DELETE_SCREEN;
            deleteScreenRequest.Message = Resources.CONST_MESSAGE_ASK_DELETE_SCREEN;

            _ag.GetEvent<ConfirmationRequestEvent>().Publish(deleteScreenRequest);
        }

        /// <summary>
        /// Tries each supported control type in turn to find a data source and a channel. Each
        /// later block runs only while both lookups are still null, so a found source alone also
        /// skips the rest. For example, a NumericDisplay with SourceId 3 and ChannelId 7 looks up
        /// source 3 and the channel with SourceId 3 and Id 7. If that channel is missing, the
        /// source is still set, no other type is tried, and the hint is shown.
        /// </summary>
        private void ShowPopupGraph()
        {
            Source _source = null;
            Channel _channel = null;

            NumericDisplay numericDisplay = this.SelectedScreenControl as NumericDisplay;
            if (numericDisplay != null)
            {
                if (numericDisplay.DataSource != null)
                {
                    // A SourceId of zero or less skips the lookup, leaving both values null for
                    // the next type to try.
                    if (numericDisplay.DataSource.SourceId > 0)
                    {
                        _source = _dbContext.Sources.FirstOrDefault(s => s.Id == numericDisplay.DataSource.SourceId);
                        _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == numericDisplay.DataSource.SourceId && s.Id == numericDisplay.DataSource.ChannelId);
                    }
                }
            }

            if (_source == null && _channel == null)
            {
                LevelIndicator levelIndicator = this.SelectedScreenControl as LevelIndicator;
                if (levelIndicator != null)
                {
                    if (levelIndicator.DataSource != null)
                    {
                        if (levelIndicator.DataSource.SourceId > 0)
                        {
                            _source = _dbContext.Sources.FirstOrDefault(s => s.Id == levelIndicator.DataSource.SourceId);
                            _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == levelIndicator.DataSource.SourceId && s.Id == levelIndicator.DataSource.ChannelId);
                        }
                    }
                }
            }

            if (_source == null && _channel == null)
            {
                RadialGauge radialGauge = this.SelectedScreenControl as RadialGauge;
                if (radialGauge != null)
                {
                    // The same checks as the other blocks, combined here into one condition.
                    if (radialGauge.DataSource != null && radialGauge.DataSource.SourceId > 0)
                    {
                        _source = _dbContext.Sources.FirstOrDefault(s => s.Id == radialGauge.DataSource.SourceId);
                        _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == radialGauge.DataSource.SourceId && s.Id == radialGauge.DataSource.ChannelId);
                    }
                }
            }

            if (_source == null && _channel == null)
            {
                StateLed stateLed = this.SelectedScreenControl as StateLed;
                if (stateLed != null)
                {
                    if (stateLed.DataSource != null)
                    {
                        if (stateLed.DataSource.SourceId > 0)
                        {
                            _source = _dbContext.Sources.FirstOrDefault(s => s.Id == stateLed.DataSource.SourceId);
                            _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == stateLed.DataSource.SourceId && s.Id == stateLed.DataSource.ChannelId);
                        }
                    }
                }
            }

            if (_source == null && _channel == null)
            {
                SwitchElectrical switchElectrical = this.SelectedScreenControl as SwitchElectrical;
                if (switchElectrical != null)
                {
                    if (switchElectrical.DataSource != null)
                    {
                        if (switchElectrical.DataSource.SourceId > 0)
                        {
                            _source = _dbContext.Sources.FirstOrDefault(s => s.Id == switchElectrical.DataSource.SourceId);
                            _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == switchElectrical.DataSource.SourceId && s.Id == switchElectrical.DataSource.ChannelId);
                        }
                    }
                }
            }

            if (_source == null && _channel == null)
            {
                ValueDisplay valueDisplay = this.SelectedScreenControl as ValueDisplay;
                if (valueDisplay != null)
                {
                    if (valueDisplay.DataSource != null)
                    {
                        if (valueDisplay.DataSource.SourceId > 0)
                        {
                            _source = _dbContext.Sources.FirstOrDefault(s => s.Id == valueDisplay.DataSource.SourceId);
                            _channel = _dbContext.Channels.FirstOrDefault(s => s.SourceId == valueDisplay.DataSource.SourceId && s.Id == valueDisplay.DataSource.ChannelId);
                        }
                    }
                }
            }

            // The graph opens only when both the source and the channel were found. Any other
            // outcome tells the user that the control's properties are not configured.
            if (_source != null && _channel != null)
            {
                DraraLix.Common.Events.ShowPopupGraphEvent graph = this._ag.GetEvent<DraraLix.Common.Events.ShowPopupGraphEvent>();
                ShowPopupGraphMessage showPopupGraphMessage = new ShowPopupGraphMessage();
                showPopupGraphMessage.Source = _source;
                showPopupGraphMessage.Channel = _channel;
                graph.Publish(showPopupGraphMessage);
            }
            else
            {
                _ag.ShowMessage(Resources.CONST_CAPTION_HINT, Resources.CONST_MESSAGE_CONTROLPROPERTIES_NOT_CONFIGURED);
            }
        }

        #region INavigationAware

        /// <summary>
        /// Nothing is refreshed on arrival, so the list stays as it was last loaded.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse this existing instance for every navigation request to
        /// this view.
        /// </summary>
        public Boolean IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        #endregion

        /// <summary>
        /// Edits to Name or Description never mark the data dirty. Any other property change on the
        /// selected screen does. For example, changing LayoutDocument sets the flag and enables
        /// Save. Events that arrive while no screen is selected are ignored.
        /// </summary>
        private void Screen_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.Screen != null)
            {
                if (e.PropertyName == "Name" || e.PropertyName == "Description")
                    return;
            }
            else
            {
                return;
            }

            _dataIsDirty = true;
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
