/*
 * Builds the SCADA module's main menu and turns its commands into region navigation. The
 * constructor starts a background load of parameters and screens. On success the load posts
 * BuildMenu to the UI dispatcher, which assembles a new XamMenuItem tree: configuration entries,
 * history list and graph entries, and one entry per screen that carries the screen's Id.
 * RefreshScreensEvent reloads the screens and rebuilds the tree. Every build replaces MenuItem and
 * then publishes ScadaMenuItemsUpdatedEvent. The build and navigation methods log any exception
 * with their local state and rethrow it.
 */
#pragma warning disable SA1309 // FieldNamesMustNotBeginWithUnderscore

namespace DraraLix.Scada.ViewModels
{
    using System;
    using DraraLix.Common.ExtensionMethods;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using Common.BaseClasses;
    using Common.Events;
    using Common.Messages;
    using Common.Helpers;
    using Common.Interfaces;
    using DataLayer.DataClasses;
    using DataLayer.EfClasses;
    using Infragistics.Controls.Menus;
    using Interfaces;
    using Microsoft.Practices.Prism;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.PubSubEvents;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Unity;
    using Resources;
    using Singletons;
    using static Resources.ApplicationResources;

    /// <summary>
    /// Uses the base class fields _uc, _ag and _rg to resolve the history view model, to publish
    /// and subscribe to events, and to navigate regions.
    /// </summary>
    internal sealed class ScadaViewModel : ValidatingViewModel, IScadaViewModel
    {
        private bool _loaded;

        /// <summary>
        /// Holds the root of the menu tree; each build creates a new tree and swaps it in rather
        /// than editing the old one.
        /// </summary>
        private XamMenuItem _menuItem;

        /// <summary>
        /// Filled once by LoadData; RebuildMenu does not reload it.
        /// </summary>
        private ObservableCollection<Parameter> _configuration;

        /// <summary>
        /// Source of the screens submenu; both LoadData and RebuildMenu reset it.
        /// </summary>
        private ObservableCollection<Screen> _screens;

        public ScadaViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg)
        {
            // Starts the database load without waiting for it; Configurations and Screens stay
            // null and Loaded stays false until it finishes.
            LoadData();
            LoadScreenConfigCommand = new DelegateCommand(LoadScreenConfig);
            LoadScreenDesignerCommand = new DelegateCommand(LoadScreenDesigner);
            LoadHistoryListCommand = new DelegateCommand(LoadHistoryList);
            LoadHistoryGraphCommand = new DelegateCommand(LoadHistoryGraph);
            // The int? parameter receives each screen item's CommandParameter; a null value is
            // ignored in LoadScreen.
            LoadScreenCommand = new DelegateCommand<int?>(LoadScreen);
            // Both event payloads are ignored; each event only triggers the rebuild or the
            // designer navigation.
            _ag.GetEvent<RefreshScreensEvent>()
               .Subscribe(RebuildMenu);
            _ag.GetEvent<ShowScadaDesignerEvent>()
               .Subscribe(ShowScadaDesigner);
        }

        public XamMenuItem MenuItem
        {
            get { return _menuItem; }
            private set { SetProperty(ref _menuItem, value); }
        }

        public ObservableCollection<Parameter> Configurations
        {
            get { return _configuration; }
            private set { SetProperty(ref _configuration, value); }
        }

        public ObservableCollection<Screen> Screens
        {
            get { return _screens; }
            private set { SetProperty(ref _screens, value); }
        }

        /// <summary>
        /// Becomes true only after both parameters and screens have loaded; it stays false if
        /// either load throws.
        /// </summary>
        public bool Loaded
        {
            get { return _loaded; }
            private set { SetProperty(ref _loaded, value); }
        }

        public DelegateCommand LoadScreenConfigCommand { get; private set; }

        public DelegateCommand LoadScreenDesignerCommand { get; private set; }

        public DelegateCommand LoadHistoryListCommand { get; private set; }

        public DelegateCommand LoadHistoryGraphCommand { get; private set; }

        public DelegateCommand<int?> LoadScreenCommand { get; private set; }

        /// <summary>
        /// Reloads the screens in a fresh context, which the finally block always disposes, then
        /// rebuilds the whole menu from them.
        /// </summary>
        private void RebuildMenu(object ignore)
        {
            DraraLixDbContext dbContext = null;

            try
            {
                dbContext = new DraraLixDbContext();

                dbContext.Screens.Load();

                // Local is the context's observable collection of the loaded entities; assigning
                // it through SetProperty raises the change notification.
                Screens = dbContext.Screens.Local;
            }
            finally
            {
                dbContext?.Dispose();
            }

            // Runs after the finally block, so a failed Load skips the rebuild and its exception
            // propagates to the event publisher.
            BuildMenu();
        }

        /// <summary>
        /// The order of the Items.Add calls fixes the submenu order: configuration, graphs,
        /// screens.
        /// </summary>
        private void BuildMenu()
        {
            XamMenuItem newMenu = null;

            try
            {
                newMenu = new XamMenuItem();

                newMenu.DataContext = this;

                var icon = new Image();

                // The settings value must be an absolute URI; otherwise the Uri constructor throws
                // UriFormatException, which is logged and rethrown below.
                icon.Source = new BitmapImage(new Uri(Properties.Settings.Default.MainMenuImage, UriKind.Absolute));

                newMenu.Icon = icon;

                newMenu.Header = MenuHeader;

                newMenu.Name = nameof(MenuItem);

                newMenu.Items.Add(BuildConfigMenuItem());

                newMenu.Items.Add(BuildGraphsMenuItem());

                newMenu.Items.Add(BuildScreensMenuItems(Screens));

                // The tree is assigned only when complete, so bindings never see a half-built
                // menu; the notification follows the assignment.
                MenuItem = newMenu;

                _ag.GetEvent<ScadaMenuItemsUpdatedEvent>()
                   .Publish(null);
            }
            catch (Exception e)
            {
                // newMenu may be null or only partly built at this point, depending on which step
                // failed.
                ExceptionLogger.LogUnexpectedException(e, this, newMenu);

                throw;
            }
        }

        /// <summary>
        /// Creates the configuration submenu with two children, bound to the screen-config command
        /// and the screen-designer command.
        /// </summary>
        private XamMenuItem BuildConfigMenuItem()
        {
            XamMenuItem configurationsMenuItem = null;

            try
            {
                configurationsMenuItem = new XamMenuItem();

                var headerTextBlock = new TextBlock();

                headerTextBlock.Text = ScadaConfigMenuName;

                configurationsMenuItem.Header = headerTextBlock;

                XamMenuItem screenConfigMenuItem = new XamMenuItem();

                var screenConfigTextBlock = new TextBlock();

                screenConfigTextBlock.Text = ScreenConfigMenuName;

                screenConfigMenuItem.Header = screenConfigTextBlock;

                screenConfigMenuItem.Command = LoadScreenConfigCommand;

                configurationsMenuItem.Items.Add(screenConfigMenuItem);

                XamMenuItem screenDesignMenuItem = new XamMenuItem();

                var screenDesignTextBlock = new TextBlock();

                screenDesignTextBlock.Text = ScreenDesignMenuName;

                screenDesignMenuItem.Header = screenDesignTextBlock;

                screenDesignMenuItem.Command = LoadScreenDesignerCommand;

                configurationsMenuItem.Items.Add(screenDesignMenuItem);

                return configurationsMenuItem;
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, configurationsMenuItem);

                throw;
            }
        }

        /// <summary>
        /// Creates the graphs submenu; its list child and graph child invoke the history list
        /// command and the history graph command.
        /// </summary>
        private XamMenuItem BuildGraphsMenuItem()
        {
            XamMenuItem graphsMenuItem = null;

            try
            {
                graphsMenuItem = new XamMenuItem();

                var graphsHeader = new TextBlock();

                graphsHeader.Text = GraphsMenuName;

                graphsMenuItem.Header = graphsHeader;

                XamMenuItem historyListMenu = new XamMenuItem();

                historyListMenu.Name = nameof(historyListMenu);

                var listHeader = new TextBlock();

                listHeader.Text = ListMenuName;

                historyListMenu.Header = listHeader;

                historyListMenu.Command = LoadHistoryListCommand;

                graphsMenuItem.Items.Add(historyListMenu);

                XamMenuItem historyGraphMenu = new XamMenuItem();

                historyGraphMenu.Name = nameof(historyGraphMenu);

                var graphHeader = new TextBlock();

                graphHeader.Text = GraphMenuName;

                historyGraphMenu.Header = graphHeader;

                historyGraphMenu.Command = LoadHistoryGraphCommand;

                graphsMenuItem.Items.Add(historyGraphMenu);

                return graphsMenuItem;
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, graphsMenuItem);

                throw;
            }
        }

        /// <summary>
        /// Adds one child per screen in enumeration order, with TagName as its header; an empty
        /// collection gives a "screens" header with no children.
        /// </summary>
        private XamMenuItem BuildScreensMenuItems(IEnumerable<Screen> screens)
        {
            XamMenuItem result = null;
            // Declared outside the loop so the catch block can log the screen and item being
            // processed when a failure occurs.
            Screen screen = null;
            XamMenuItem item = null;

            try
            {
                result = new XamMenuItem();

                result.Name = nameof(screens);

                var menuHeader = new TextBlock();

                menuHeader.Text = ScreensMenuName;

                result.Header = menuHeader;

                foreach (Screen current in screens)
                {
                    screen = current;

                    item = new XamMenuItem();

                    var screenHeader = new TextBlock();

                    screenHeader.Text = screen.TagName;

                    item.Header = screenHeader;

                    item.Command = LoadScreenCommand;

                    // For example, a screen with Id 7 makes its item call LoadScreen(7) when
                    // clicked.
                    item.CommandParameter = screen.Id;

                    result.Items.Add(item);
                }

                return result;
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, screens, result, screen, item);

                throw;
            }
        }

        /// <summary>
        /// Runs off the UI thread: it switches the resource manager for the user's culture, loads
        /// parameters and then screens, and schedules the menu build.
        /// </summary>
        private void LoadData()
        {
            RunInBackground(
                ()
                =>
                {
                    CultureInfo userCulture = null;
                    DraraLixDbContext dbContext = null;
                    Exception dataLoadError = null;

                    try
                    {
                        userCulture = _uc.Resolve<CultureInfo>();

                        // The resource manager is switched only when a culture is registered and
                        // its two-letter language is in SupportedCultures.
                        if (userCulture != null
                            && LocaleHelper.SupportedCultures.Contains(userCulture.TwoLetterISOLanguageName))
                        {
                            LocaleHelper.UpdateResourceManager(userCulture.TwoLetterISOLanguageName);
                        }

                        dbContext = new DraraLixDbContext();

                        try
                        {
                            dbContext.Parameters.Load();

                            Configurations = dbContext.Parameters.Local;

                            dbContext.Screens.Load();

                            Screens = dbContext.Screens.Local;

                            // Reached only if both loads succeed; if either throws, Loaded stays
                            // false.
                            Loaded = true;
                        }
                        finally
                        {
                            // The context is disposed even on failure; the collections already
                            // assigned stay referenced by the properties.
                            dbContext?.Dispose();
                        }

                        // BuildMenu creates WPF elements, which must be created on the
                        // dispatcher's thread, so it is queued there; BeginInvoke returns at once,
                        // and exceptions from BuildMenu surface on the dispatcher, not in this
                        // catch.
                        DispatcherOperation dispatcherOperation = Application.Current
                                                                             .Dispatcher
                                                                             .BeginInvoke(new System.Action(BuildMenu));
                    }
                    catch (Exception e)
                    {
                        // A load failure is shown to the user instead of rethrown, and in that
                        // case no menu is built.
                        dataLoadError = e;

                        _ag.ShowException(ModuleStrings.messageTitleLoadingData, dataLoadError);
                    }
                }
            );
        }

        private void LoadScreenConfig()
        {
            _rg.RequestNavigate(MainRegion, ConfigurationViewName);
        }

        /// <summary>
        /// Handles ShowScadaDesignerEvent by running the same navigation as the designer menu item.
        /// </summary>
        private void ShowScadaDesigner(object obj)
        {
            LoadScreenDesigner();
        }

        private void LoadScreenDesigner()
        {
            _rg.RequestNavigate(MainRegion, ScadaDesigner);
        }

        /// <summary>
        /// Sets ShowList to true before navigating, then navigates the main region to the history
        /// view and the history region to the grid, in that order.
        /// </summary>
        [Localizable(false)]
        private void LoadHistoryList()
        {
            IHistoryViewModel historyViewModel = null;

            try
            {
                historyViewModel = _uc.Resolve<IHistoryViewModel>();

                if (historyViewModel != null)
                    historyViewModel.ShowList = true;

                _rg.RequestNavigate(MainRegion, HistoryViewName);

                _rg.RequestNavigate(ScadaHistoryRegion, HistoryGridViewName);
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, historyViewModel);

                throw;
            }
        }

        /// <summary>
        /// Same as LoadHistoryList, but with ShowList set to false and the history region shown as
        /// the graph view.
        /// </summary>
        [Localizable(false)]
        private void LoadHistoryGraph()
        {
            IHistoryViewModel historyViewModel = null;

            try
            {
                historyViewModel = _uc.Resolve<IHistoryViewModel>();

                if (historyViewModel != null)
                    historyViewModel.ShowList = false;

                _rg.RequestNavigate(MainRegion, HistoryViewName);

                _rg.RequestNavigate(ScadaHistoryRegion, HistoryGraphViewName);
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, historyViewModel);

                throw;
            }
        }

        /// <summary>
        /// Does nothing for a null id; otherwise it publishes the id and then navigates the main
        /// region to the SCADA view.
        /// </summary>
        private void LoadScreen(int? screenId)
        {
            try
            {
                if (!screenId.HasValue)
                {
                    return;
                }

                _ag.GetEvent<CurrentScreenChangedEvent>()
                   .Publish(new CurrentScreenChangedMessage(screenId.Value));

                _rg.RequestNavigate(MainRegion, ScadaViewName);
            }
            catch (Exception e)
            {
                ExceptionLogger.LogUnexpectedException(e, this, screenId);

                throw;
            }
        }
    }
}
