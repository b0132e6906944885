/*
 * Backs the main runtime view. It builds the side menu, the toolbar and the licence-based title
 * and logo, and sends navigation requests to the body and menu regions. The constructor sets
 * things up in a fixed order: event subscriptions, commands, placeholder menus, and a check of the
 * Parameters table that may start culture loading. It then either shows configured screens or
 * shows the info view. When the ScadaScreens setting lists screen names, the top bar, menu and
 * toolbar are hidden, and a timer can rotate through the screens. Each switch publishes the screen
 * id and navigates to the smart view. Menu and toolbar contents are replaced later through
 * aggregator events. One database context serves screen lookup, the data check and the Ok, Save
 * and Cancel commands.
 */
namespace DraraLix.Runtime.ViewModels
{
    #region NAMESPACES

    using Infragistics.Controls.Menus;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Unity;
    using DraraLix.Common;
    using DraraLix.Common.BaseClasses;
    using DraraLix.Common.Classes;
    using DraraLix.Common.Constants;
    using DraraLix.Common.Events;
    using DraraLix.Common.Helpers;
    using DraraLix.Common.Messages;
    using DraraLix.Common.Interfaces;
    using DraraLix.DataLayer.DataClasses;
    using DraraLix.DataLayer.EfClasses;
    using DraraLix.DataLayer.Interfaces;
    using DraraLix.Licensing;
    using DraraLix.Runtime.Constants;
    using DraraLix.Runtime.Events;
    using DraraLix.Runtime.Interfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Entity;
    using System.Globalization;
    using System.Linq;
    using System.Timers;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    #endregion

    using Timer = System.Timers.Timer;
    using Action = System.Action;

    internal sealed class RuntimeViewModel : ValidatingViewModel, IRuntimeViewModel
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Order matters here. The commands must exist before BuildXamMenu, because the licence
        /// menu item takes LoadInfoCommand when it is built; built earlier, that item would get a
        /// null command. Any exception from LoadData or the menu builders is logged and rethrown,
        /// so the view model is not created.
        /// </summary>
        public RuntimeViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // The licence may resolve to null; ShellTitle and DraraLixLogo check for that, but
            // UpdateScadaMenuItem reads the licence without a check.
            _license = _uc.Resolve<ProductLicense>();
            // The context is created here rather than resolved from the container. It lives as
            // long as this view model, so pending changes from any command stay in it until Save,
            // Ok or Cancel.
            _dbContext = new DraraLixDbContext();

            // From here on, later SCADA menu and toolbar publications reach UpdateScadaMenuItem
            // and UpdateToolbarMenuItem.
            _ag.GetEvent<ScadaMenuItemsUpdatedEvent>().Subscribe(UpdateScadaMenuItem);
            _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Subscribe(UpdateToolbarMenuItem);

            // Gives ToolbarItems an empty, non-null collection before any toolbar event arrives.
            // ToolbarVisibility keeps its initial false.
            BuildToolbarXamMenu();

            OkCommand = new DelegateCommand(Ok);
            SaveCommand = new DelegateCommand(Save);
            CancelCommand = new DelegateCommand(Cancel);
            LoadHomeCommand = new DelegateCommand(LoadHome);
            LoadInfoCommand = new DelegateCommand(LoadInfo);
            LoadScreenCommand = new DelegateCommand<string>(LoadScreen);

            // Fills MenuItems with the four fixed entries. UpdateMenuItem later finds and replaces
            // them by name.
            BuildXamMenu();
            // Queries the database synchronously inside the constructor. A failure to reach it
            // propagates out of the constructor.
            LoadData();

            // A non-empty setting switches the view into screen display: the shell chrome is
            // hidden and no info view is requested.
            if (!String.IsNullOrEmpty(Properties.Settings.Default.ScadaScreens))
            {
                // Split keeps empty entries. For example, "Main;Pumps;" gives three names, "Main",
                // "Pumps" and "", and an entry that matches no screen simply leaves the current
                // view in place.
                _screens = Properties.Settings.Default.ScadaScreens.Split(';').ToList();

                TopbarVisibility = false;
                MenuVisibility = false;
                ToolbarVisibility = false;

                // Display always starts at the first listed name. Rotation needs at least two
                // names and a positive interval; otherwise only the first screen is shown.
                _screenIndex = 0;
                if (_screens.Count > 1)
                {
                    if (Properties.Settings.Default.ScreenInterval > 0)
                    {
                        AutoMode = true;
                        // The interval setting is in seconds. A setting of 15 becomes 15000 ms
                        // between switches. The timer is held only by this local variable and its
                        // event subscription.
                        Timer screenTimer = new Timer(Properties.Settings.Default.ScreenInterval * 1000);
                        screenTimer.Elapsed += _screenTimer_Elapsed;
                        screenTimer.Start();
                    }
                }

                // Queued on the UI dispatcher, so the first screen loads after the constructor has
                // returned. An exception inside is logged and rethrown on the dispatcher, not out
                // of the constructor.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            try
                            {
                                LoadScreen(_screens[_screenIndex]);
                            }
                            catch (Exception ex)
                            {
                                LoggingManager.LogException(ex, this);
                                throw;
                            }
                        }
                    )
                );
            }
            else
            {
                // Without configured screens, the body region starts on the info view.
                _rg.RequestNavigate(RegionNames.BodyRegion, ViewNames.InfoView);
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Like every property below, its accessors log any exception with this instance, and the
        /// setter value where there is one, then rethrow it unchanged.
        /// </summary>
        public ObservableCollection<Parameter> Configurations
        {
            get
            {
                try
                {
                    return _configuration;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    SetProperty(ref _configuration, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Holds the top-level side menu, built in the fixed order List, Graphs, Screens, License.
        /// Entries are swapped in place by UpdateMenuItem, so positions stay stable.
        /// </summary>
        public ObservableCollection<XamMenuItem> MenuItems
        {
            get
            {
                try
                {
                    return _menuItems;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    SetProperty(ref _menuItems, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Replaced wholesale by UpdateToolbarMenuItem. It can become null if an event publishes
        /// null.
        /// </summary>
        public ObservableCollection<XamMenuItem> ToolbarItems
        {
            get
            {
                try
                {
                    return _toolbarItems;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    SetProperty(ref _toolbarItems, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Starts true and is set false only in screen display mode.
        /// </summary>
        public bool TopbarVisibility
        {
            get
            {
                try
                {
                    return _topbarVisibility;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _topbarVisibility, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public bool MenuVisibility
        {
            get
            {
                try
                {
                    return _menuVisibility;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _menuVisibility, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Starts false. It becomes true only when a non-empty toolbar collection is published.
        /// </summary>
        public bool ToolbarVisibility
        {
            get
            {
                try
                {
                    return _toolbarVisibility;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _toolbarVisibility, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A trial licence shows its expiry date in brackets, any other licence shows its premium
        /// features, and with no licence only the plain product name is shown.
        /// </summary>
        public string ShellTitle
        {
            get
            {
                try
                {
                    if (_license != null)
                    {
                        return _license.IsTrial() ? $"{Constants.SmartLabUserGuide} {_license.GetProductVersion()} ({_license.GetExpirationDate()})" : $"{Constants.SmartLabUserGuide} {_license.GetProductVersion()} ({_license.GetPremiumFeaturesString()})";
                    }
                    else
                    {
                        return Constants.SmartLab;
                    }
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
        }
        /// <summary>
        /// The first successful build is cached in _draraLixLogo and returned from then on. A null
        /// licence returns null without caching, so each read checks again.
        /// </summary>
        public ImageSource DraraLixLogo
        {
            get
            {
                BitmapImage logo = null;
                
                try
                {
                    if (_draraLixLogo != null)
                    {
                        return _draraLixLogo;
                    }

                    if (_license == null)
                    {
                        return null;
                    }
                        
                    // A BitmapImage only accepts UriSource between BeginInit and EndInit, so the
                    // source must be chosen inside this pair.
                    logo = new BitmapImage();
                    logo.BeginInit();
                    // Load control and SCADA licences share one logo, power quality has its own, and
                    // every other licence falls back to the basic logo.
                    if (_license.HasPremiumFeature(Features.LoadControl))
                    {
                        logo.UriSource = new Uri(StringObjects.LabEntLicenseLogo);
                    }
                    else if (_license.HasPremiumFeature(Features.Scada))
                    {
                        logo.UriSource = new Uri(StringObjects.LabEntLicenseLogo);
                    }
                    else if (_license.HasPremiumFeature(Features.PowerQuality))
                    {
                        logo.UriSource = new Uri(StringObjects.LabMgtLicenseLogo);
                    }
                    else
                    {
                        logo.UriSource = new Uri(StringObjects.LabBasicLicenseLogo);
                    }
                    logo.EndInit();

                    _draraLixLogo = logo;

                    return _draraLixLogo;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, logo);
                    throw;
                }
            }
        }

        /// <summary>
        /// Set true by LoadCulture only after culture resolution finishes without an exception.
        /// </summary>
        public bool Loaded
        {
            get
            {
                try
                {
                    return _loaded;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    SetProperty(ref _loaded, value);
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Set true in the constructor when screen rotation starts. This setter writes the field
        /// directly rather than through SetProperty.
        /// </summary>
        public bool AutoMode
        {
            get
            {
                try
                {
                    return _autoMode;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _autoMode = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }

        public DelegateCommand LoadHomeCommand
        {
            get
            {
                try
                {
                    return _loadHomeCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _loadHomeCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand LoadInfoCommand
        {
            get
            {
                try
                {
                    return _loadInfoCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _loadInfoCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand OkCommand
        {
            get
            {
                try
                {
                    return _okCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _okCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand SaveCommand
        {
            get
            {
                try
                {
                    return _saveCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _saveCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand CancelCommand
        {
            get
            {
                try
                {
                    return _cancelCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _cancelCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }
        public DelegateCommand<string> LoadScreenCommand
        {
            get
            {
                try
                {
                    return _loadScreenCommand;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _loadScreenCommand = value;
                }
                catch (Exception ex)
                {
                    LoggingManager.LogException(ex, this, value);
                    throw;
                }
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread by default, so only the
        /// index step happens here and the screen load is sent to the UI dispatcher.
        /// </summary>
        void _screenTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // The index wraps around after the last name. With three screens, index 2 steps to
                // 3, and since 3 is greater than 2 it returns to 0.
                _screenIndex++;
                if (_screenIndex > _screens.Count - 1)
                {
                    _screenIndex = 0;
                }

                Application.Current.Dispatcher.BeginInvoke(
                    new Action(
                        () =>
                        {
                            try
                            {
                                // The lambda reads _screenIndex when the dispatcher runs it, not
                                // when it was queued, so a later tick in between shifts which
                                // screen is loaded.
                                LoadScreen(_screens[_screenIndex]);
                            }
                            catch (Exception ex)
                            {
                                LoggingManager.LogException(ex, this);
                                throw;
                            }
                        }
                    )
                );
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Matches the name exactly against the Screens table and takes the first hit. When nothing
        /// matches, it returns quietly without an event, navigation or error.
        /// </summary>
        void LoadScreen(string screenName)
        {
            Screen screen = null;

            try
            {
                screen = _dbContext.Screens.FirstOrDefault(s => s.Name == screenName);
                if (screen != null)
                {
                    // The screen id is published before navigation is requested, so subscribers
                    // learn the new screen ahead of the SmartView request.
                    _ag.GetEvent<CurrentScreenChangedEvent>().Publish(new CurrentScreenChangedMessage(screen.Id));
                    _rg.RequestNavigate(RegionNames.BodyRegion, ViewNames.SmartView);
                }
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, screenName, screen);
                throw;
            }
        }
        /// <summary>
        /// With no Parameters rows, the culture is not loaded and Loaded stays false.
        /// </summary>
        void LoadData()
        {
            try
            {
                // Any() only checks whether at least one Parameters row exists. An empty table
                // skips culture loading, as the summary states.
                bool isdbExists = _dbContext.Parameters.Any();
                if (!isdbExists)
                    return;
                // LoadCulture is handed to RunInBackground rather than called directly.
                RunInBackground(LoadCulture);
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this);
                throw;
            }
        }
        /// <summary>
        /// Resolves a CultureInfo from the container and switches the language only when the
        /// culture has a non-empty name. A null culture or one with an empty name still counts as
        /// loaded.
        /// </summary>
        void LoadCulture()
        {
            CultureInfo ci = null;
            Exception ex = null;
            try
            {
                try
                {
                    ci = _uc.Resolve<CultureInfo>();
                    if (ci != null)
                    {
                        if (!String.IsNullOrEmpty(ci.Name))
                        {
                            LanguageManager.ChangeLanguage(ci.Name);
                        }
                    }
                    Loaded = true;
                }
                catch (Exception exception)
                {
                    // Resolution or language failures are reported through the aggregator with the
                    // loading message instead of being thrown, and Loaded stays false. The outer
                    // catch handles only a failure of that reporting.
                    ex = exception;
                    MessageSender.SendException(_ag, Constants.ErrorLoading, ex);
                }
            }
            catch (Exception exception)
            {
                LoggingManager.LogException(exception, this, ci, ex);
                throw;
            }
        }
        /// <summary>
        /// The add order fixes the top-level positions 0 to 3 that UpdateMenuItem later preserves.
        /// </summary>
        void BuildXamMenu()
        {
            ObservableCollection<XamMenuItem> list = null;
            try
            {
                list = new ObservableCollection<XamMenuItem>();
                list.Add(BuildListXamMenu());
                list.Add(BuildGraphXamMenu());
                list.Add(BuildScreensXamMenu());
                list.Add(BuildLicenseXamMenu());

                MenuItems = list;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, list);
                throw;
            }
        }

        /// <summary>
        /// Builds a disabled List placeholder. Its Name is the key that UpdateMenu and
        /// UpdateMenuItem use to replace it with a live item.
        /// </summary>
        XamMenuItem BuildListXamMenu()
        {
            XamMenuItem view = null;
            Image listLogo = null;

            try
            {
                view = new XamMenuItem();
                listLogo = new Image();

                listLogo.Source = new BitmapImage(new Uri(StringObjects.ListLogo, UriKind.Absolute));

                view.Icon = listLogo;
                view.Header = StringObjects.ListHeader;
                view.Name = StringObjects.List;
                view.Tag = StringObjects.MenuItemTag;
                view.IsEnabled = false;

                return view;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, view, listLogo);
                throw;
            }
        }
        /// <summary>
        /// Builds a disabled Graphs placeholder, keyed by its Name in the same way as the List
        /// entry.
        /// </summary>
        XamMenuItem BuildGraphXamMenu()
        {
            XamMenuItem view = null;
            Image graphLogo = null;

            try
            {
                view = new XamMenuItem();
                graphLogo = new Image();

                graphLogo.Source = new BitmapImage(new Uri(StringObjects.GraphLogo, UriKind.Absolute));

                view.Icon = graphLogo;
                view.Header = StringObjects.GraphsHeader;
                view.Name = StringObjects.Graphs;
                view.Tag = StringObjects.MenuItemTag;
                view.IsEnabled = false;

                return view;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, view, graphLogo);
                throw;
            }
        }

        /// <summary>
        /// Builds a disabled Screens placeholder, keyed by its Name in the same way as the List
        /// entry.
        /// </summary>
        XamMenuItem BuildScreensXamMenu()
        {
            XamMenuItem view = null;
            Image screenLogo = null;

            try
            {
                view = new XamMenuItem();
                screenLogo = new Image();

                screenLogo.Source = new BitmapImage(new Uri(StringObjects.ScreenLogo, UriKind.Absolute));

                view.Icon = screenLogo;
                view.Header = StringObjects.ScreensHeader;
                view.Name = StringObjects.Screens;
                view.Tag = StringObjects.MenuItemTag;
                view.IsEnabled = false;

                return view;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, view, screenLogo);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other three entries, this one stays enabled and opens the licence view
        /// through LoadInfoCommand. No update replaces it.
        /// </summary>
        XamMenuItem BuildLicenseXamMenu()
        {
            XamMenuItem view = null;
            Image licenseLogo = null;

            try
            {
                view = new XamMenuItem();
                licenseLogo = new Image();

                licenseLogo.Source = new BitmapImage(new Uri(StringObjects.LicenseLogo, UriKind.Absolute));

                view.Icon = licenseLogo;
                view.Header = StringObjects.LicenseHeader;
                view.Name = StringObjects.License;
                view.Tag = StringObjects.MenuItemTag;
                view.Command = LoadInfoCommand;

                return view;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, view, licenseLogo);
                throw;
            }
        }

        /// <summary>
        /// Only a licence with the SCADA feature takes module menus; other licences keep the
        /// disabled placeholders. The event payload is not used.
        /// </summary>
        void UpdateScadaMenuItem(object ignore)
        {
            try
            {
                if (!_license.HasPremiumFeature(Features.Scada))
                    return;

                // The SCADA view model is resolved once and reused on later events. Its menu is
                // searched only when it has at least one child item.
                if (_scadaVm == null)
                {
                    _scadaVm = _uc.Resolve<IScadaViewModel>();
                }
                if (_scadaVm != null)
                {
                    if (_scadaVm.MenuItem != null)
                    {
                        if (_scadaVm.MenuItem.Items != null)
                        {
                            if (_scadaVm.MenuItem.Items.Count > 0)
                            {
                                UpdateMenu(_scadaVm.MenuItem.Items);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, ignore);
                throw;
            }
        }
        /// <summary>
        /// Walks the collection depth-first. Items named List, Graphs or Screens get a fresh icon
        /// and the menu tag, then take over the matching top-level slot. Any other menu item with
        /// children is searched recursively, and entries that are not XamMenuItem are skipped.
        /// </summary>
        void UpdateMenu(ItemCollection menuItems)
        {
            object item = null;
            XamMenuItem xamMenuItem = null;
            Image listLogo = null;
            Image graphLogo = null;
            Image screenLogo = null;

            try
            {
                IEnumerator itemsEnumerator = ((IEnumerable)menuItems).GetEnumerator();

                try
                {
                    while (itemsEnumerator.MoveNext())
                    {
                        item = itemsEnumerator.Current;
                        xamMenuItem = item as XamMenuItem;

                        if (xamMenuItem != null)
                        {
                            // This comparison is ordinal and case-sensitive. UpdateMenuItem then
                            // looks the name up ignoring case.
                            if (String.Equals(xamMenuItem.Name, StringObjects.List))
                            {
                                listLogo = new Image();
                                listLogo.Source = new BitmapImage(new Uri(StringObjects.ListLogo, UriKind.Absolute));

                                xamMenuItem.Icon = listLogo;
                                xamMenuItem.Tag = StringObjects.MenuItemTag;

                                UpdateMenuItem(StringObjects.List, xamMenuItem);
                            }
                            else if (String.Equals(xamMenuItem.Name, StringObjects.Graphs))
                            {
                                graphLogo = new Image();
                                graphLogo.Source = new BitmapImage(new Uri(StringObjects.GraphLogo, UriKind.Absolute));

                                xamMenuItem.Icon = graphLogo;
                                xamMenuItem.Tag = StringObjects.MenuItemTag;

                                UpdateMenuItem(StringObjects.Graphs, xamMenuItem);
                            }
                            else if (String.Equals(xamMenuItem.Name, StringObjects.Screens))
                            {
                                screenLogo = new Image();
                                screenLogo.Source = new BitmapImage(new Uri(StringObjects.ScreenLogo, UriKind.Absolute));

                                xamMenuItem.Icon = screenLogo;
                                xamMenuItem.Tag = StringObjects.MenuItemTag;

                                UpdateMenuItem(StringObjects.Screens, xamMenuItem);
                            }
                            else if (xamMenuItem.Items != null)
                            {
                                if (xamMenuItem.Items.Count > 0)
                                {
                                    UpdateMenu(xamMenuItem.Items);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator the way a foreach loop would, even when an exception
                    // leaves the loop early.
                    IDisposable disposable = itemsEnumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, menuItems, item, xamMenuItem, listLogo, graphLogo, screenLogo);
                throw;
            }
        }
        /// <summary>
        /// Swaps a top-level entry while keeping its position. For example, Graphs at index 1 is
        /// removed, the list drops to three items, and the new item is inserted at index 1, giving
        /// four items again.
        /// </summary>
        void UpdateMenuItem(string menuName, XamMenuItem newMenuItem)
        {
            XamMenuItem itemToBeReplaced = null;
            int itemIndex = 0;

            try
            {
                // The lookup ignores case under the current culture. When no entry matches, a
                // RuntimeErrorEvent carrying the name is published and the menu is left unchanged.
                itemToBeReplaced = MenuItems.FirstOrDefault(m => String.Equals(m.Name, menuName, StringComparison.CurrentCultureIgnoreCase));
                if (itemToBeReplaced == null)
                {
                    _ag.GetEvent<RuntimeErrorEvent>().Publish(String.Format(MessageEvents.MenuFailedToBeUpdatedWithSource, menuName));
                    return;
                }

                itemIndex = MenuItems.IndexOf(itemToBeReplaced);
                if (itemIndex < 0)
                {
                    return;
                }

                bool removed = MenuItems.Remove(itemToBeReplaced);
                MenuItems.Insert(itemIndex, newMenuItem);
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, menuName, newMenuItem, itemToBeReplaced, itemIndex);
                throw;
            }
        }

        void BuildToolbarXamMenu()
        {
            try
            {
                ToolbarItems = new ObservableCollection<XamMenuItem>();
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this);
                throw;
            }
        }
        /// <summary>
        /// Adopts the published collection itself rather than copying it. A null or empty
        /// collection hides the toolbar.
        /// </summary>
        void UpdateToolbarMenuItem(ObservableCollection<XamMenuItem> toolbarItems)
        {
            try
            {
                ToolbarItems = toolbarItems;
                ToolbarVisibility = toolbarItems != null && toolbarItems.Count > 0;
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this, toolbarItems);
                throw;
            }
        }

        /// <summary>
        /// Commits all pending changes in the shared context, then returns the body to the info
        /// view. If saving throws, navigation is skipped and the error goes to the aggregator with
        /// the saving message rather than being rethrown.
        /// </summary>
        void Ok()
        {
            Exception ex = null;
            try
            {
                try
                {
                    int c = _dbContext.SaveChanges();

                    _rg.RequestNavigate(RegionNames.BodyRegion, ViewNames.InfoView);
                }
                catch (Exception exception)
                {
                    ex = exception;
                    MessageSender.SendException(_ag, ExceptionMessages.ErrorOccurredWhileSaving, ex);
                }
            }
            catch (Exception exception)
            {
                LoggingManager.LogException(exception, this, ex);
                throw;
            }
        }
        /// <summary>
        /// Commits pending changes like Ok but stays on the current view. A failure is reported
        /// through the aggregator, not thrown.
        /// </summary>
        void Save()
        {
            Exception ex = null;
            try
            {
                try
                {
                    int c = _dbContext.SaveChanges();
                }
                catch (Exception exception)
                {
                    ex = exception;
                    MessageSender.SendException(_ag, ExceptionMessages.ErrorOccurredWhileSaving, ex);
                }
            }
            catch (Exception exception)
            {
                LoggingManager.LogException(exception, this, ex);
                throw;
            }
        }
        /// <summary>
        /// Calls UndoChanges on the shared context. A failure is reported through the aggregator
        /// with the rejection message.
        /// </summary>
        void Cancel()
        {
            Exception ex = null;
            try
            {
                try
                {
                    _dbContext.UndoChanges();
                }
                catch (Exception exception)
                {
                    ex = exception;
                    MessageSender.SendException(_ag, ExceptionMessages.ErrorRejecting, ex);
                }
            }
            catch (Exception exception)
            {
                LoggingManager.LogException(exception, this, ex);
                throw;
            }
        }

        /// <summary>
        /// Resets both regions: the info view in the body and the empty view in the menu region.
        /// </summary>
        void LoadHome()
        {
            try
            {
                _rg.RequestNavigate(RegionNames.BodyRegion, ViewNames.InfoView);
                _rg.RequestNavigate(RegionNames.MenuRegion, ViewNames.EmptyView);
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this);
                throw;
            }
        }
        /// <summary>
        /// Shows the licence view in the body and clears the menu region. This is what the licence
        /// menu entry runs.
        /// </summary>
        void LoadInfo()
        {
            try
            {
                _rg.RequestNavigate(RegionNames.BodyRegion, ViewNames.LicenseView);
                _rg.RequestNavigate(RegionNames.MenuRegion, ViewNames.EmptyView);
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this);
                throw;
            }
        }

        #endregion

        #region VARIABLES

        /// <summary>
        /// Created once in the constructor and shared by LoadData, LoadScreen, Ok, Save and Cancel.
        /// </summary>
        IDraraLixDbContext _dbContext;
        readonly ProductLicense _license;

        bool _loaded;
        IScadaViewModel _scadaVm;

        ObservableCollection<XamMenuItem> _menuItems;
        ObservableCollection<XamMenuItem> _toolbarItems;
        /// <summary>
        /// The top bar and menu start visible and are hidden only in screen display mode. The
        /// toolbar starts hidden until items arrive.
        /// </summary>
        bool _topbarVisibility = true;
        bool _menuVisibility = true;
        bool _toolbarVisibility;

        ImageSource _draraLixLogo;

        ObservableCollection<Parameter> _configuration;

        /// <summary>
        /// Null unless the ScadaScreens setting is non-empty. It is read only by the constructor
        /// and the timer handler, through _screenIndex.
        /// </summary>
        List<string> _screens;

        int _screenIndex;
        bool _autoMode;

        DelegateCommand _loadHomeCommand;
        DelegateCommand _loadInfoCommand;
        DelegateCommand _okCommand;
        DelegateCommand _saveCommand;
        DelegateCommand _cancelCommand;
        DelegateCommand<string> _loadScreenCommand;

        #endregion

        /// <summary>
        /// Lets the views shown (a running screen polls its values) finish before the window closes.
        /// </summary>
        public System.Threading.Tasks.Task closeApp()
        {
            try
            {
                // One navigation context with an empty relative URI is shared by every
                // OnNavigatedFrom call.
                NavigationContext context = new NavigationContext(new Uri(string.Empty, UriKind.Relative));
                foreach (IRegion region in _rg.Regions)
                {
                    // ToList takes a snapshot, so views that change ActiveViews while leaving do
                    // not break the loop.
                    foreach (object view in region.ActiveViews.ToList())
                    {
                        // Either the view itself or its DataContext may be the navigation-aware
                        // object. The view is checked first.
                        INavigationAware aware = view as INavigationAware ?? (view as FrameworkElement)?.DataContext as INavigationAware;
                        if (aware != null)
                            aware.OnNavigatedFrom(context);
                    }
                }
                // The work above is done synchronously, so an already completed task is returned.
                return System.Threading.Tasks.Task.FromResult(true);
            }
            catch (Exception ex)
            {
                LoggingManager.LogException(ex, this);
                throw;
            }
        }
    }
}
