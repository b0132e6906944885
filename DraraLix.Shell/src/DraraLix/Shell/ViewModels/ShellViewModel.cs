/*
 * Builds and maintains the main window's state: the top-level menu, the toolbar, the window title
 * and logo, and the parameter and group collections loaded from the database. The constructor sets
 * things up in a fixed order. It resolves the license and creates the database context, subscribes
 * to menu-update events, loads data, creates the commands, and only then builds the menus, which
 * copy those command references into their items. Feature modules later publish menu-update
 * events; each handler resolves its module's view model, keeps the supplied menu item, requeries
 * its command and swaps the item into MenuItems by header text. Ok, Save and Cancel all act on the
 * one database context whose Local collections back Configurations and Groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Constants;
using DraraLix.Common.Events;
using DraraLix.Common.Interfaces;
using DraraLix.Common.Messages;
using DraraLix.Common.Logging;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Interfaces;
using DraraLix.Licensing;
using DraraLix.Scheduling.Jobs.Interfaces;
using DraraLix.Shell.Interfaces;
using DraraLix.Sources.Interfaces;

namespace DraraLix.Shell.ViewModels
{
   using LicenseMenuItems = DraraLix.Common.Helpers.Features;
   using Resources = DraraLix.Shell.Properties.Resources;

   /// <summary>
   /// The _uc, _ag and _rg fields used throughout come from ValidatingViewModel through the base
   /// constructor call.
   /// </summary>
   internal sealed class ShellViewModel : ValidatingViewModel, IShellViewModel
   {
      #region Private Data Members

      /// <summary>
      /// Created once per view model. Configurations and Groups are its Local collections, so edits
      /// made through them are what SaveChanges in Ok and Save writes back.
      /// </summary>
      private readonly IDraraLixDbContext _dbContext;
      /// <summary>
      /// Feature checks on this license decide which Tools items exist, which commands can execute,
      /// which menu-update events are acted on, and which logo is shown.
      /// </summary>
      private readonly ProductLicense _license;

      private bool _loaded;

      /// <summary>
      /// The four feature view models are resolved lazily, on the first matching menu-update event,
      /// and are reused after that.
      /// </summary>
      private ISourcesViewModel _sourcesVm;
      private IEnergyManagementViewModel _energyVm;
      private IPowerQualityViewModel _powerQualityVm;
      private IScadaViewModel _scadaVm;
      /// <summary>
      /// The order of the top-level items is fixed by BuildXamMenu; UpdateMenuItem finds each slot
      /// by its header text.
      /// </summary>
      private ObservableCollection<XamMenuItem> _menuItems;
      private ObservableCollection<XamMenuItem> _toolbarItems;
      public bool _toolbarVisibility;
      /// <summary>
      /// Cache for DraraLixLogo, filled on the first get when a license is present.
      /// </summary>
      private ImageSource _draraLixLogo;
      private ObservableCollection<Parameter> _configuration;
      private ObservableCollection<Group> _groups;
      /// <summary>
      /// Set only by the update handlers. While null, the matching Load*Command's CanExecute stays
      /// false.
      /// </summary>
      private XamMenuItem _overviewMenu;
      private XamMenuItem _energyManagementMenu;
      private XamMenuItem _powerQualityMenu;
      private XamMenuItem _scadaMenu;
      #endregion

      #region Constructors

      public ShellViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
         : base(uc, ag, rg)
      {
         // Must be resolved before the commands and menus below are created, because their
         // CanExecute lambdas and BuildToolsXamMenu call into _license.
         _license = uc.Resolve<ProductLicense>();
         // A new context is created here and not resolved from the container.
         _dbContext = new DraraLixDbContext();

         // Subscribe before anything else so that menu or toolbar updates published while the
         // shell is still being built are not missed. The tokens are not kept, so they are never
         // used to unsubscribe.
         _ag.GetEvent<OverviewMenuItemsUpdatedEvent>().Subscribe(UpdateOverviewMenuItem);
         _ag.GetEvent<EnergyManagementMenuItemsUpdatedEvent>().Subscribe(UpdateEnergyManagementMenuItem);
         _ag.GetEvent<PowerQualityMenuItemsUpdatedEvent>().Subscribe(UpdatePowerQualityMenuItem);
         _ag.GetEvent<ScadaMenuItemsUpdatedEvent>().Subscribe(UpdateScadaMenuItem);
         _ag.GetEvent<ToolbarMenuItemsUpdatedEvent>().Subscribe(UpdateToolbarMenuItem);

         // May return early when the schema does not exist, leaving Configurations and Groups null
         // and Loaded false.
         LoadData();
         // The commands must exist before BuildXamMenu runs, because the menu builders assign
         // these command references to menu items; built later, the items would hold null
         // commands.
         OkCommand = new DelegateCommand(Ok);
         SaveCommand = new DelegateCommand(Save);
         CancelCommand = new DelegateCommand(Cancel);
         LoadReportViewerCommand = new DelegateCommand(LoadReportViewer);
         LoadReportDesignerCommand = new DelegateCommand(LoadReportDesigner);
         LoadPrintSourcesCommand = new DelegateCommand(LoadPrintSources);

         LoadHomeCommand = new DelegateCommand(LoadHome);
         LoadInfoCommand = new DelegateCommand(LoadInfo);
         // Enabled only after an update handler has stored a menu item and that item is visible.
         // IsVisible is read at each CanExecute query, and the handlers call
         // RaiseCanExecuteChanged so bound controls re-query.
         LoadOverviewCommand = new DelegateCommand(LoadOverview, () => _overviewMenu != null && _overviewMenu.IsVisible);
         LoadEnergyManagementCommand = new DelegateCommand(LoadEnergyManagement, () => _energyManagementMenu != null && _energyManagementMenu.IsVisible);
         LoadPowerQualityCommand = new DelegateCommand(LoadPowerQuality, () => _powerQualityMenu != null && _powerQualityMenu.IsVisible);
         LoadScadaCommand = new DelegateCommand(LoadScada, () => _scadaMenu != null && _scadaMenu.IsVisible);
         LoadConfigurationsCommand = new DelegateCommand(LoadConfigurations);
         LoadSerialPortsCommand = new DelegateCommand(LoadSerialPorts);
         LoadLoggingCommand = new DelegateCommand(LoadLogging);
         LoadJobMaintenanceCommand = new DelegateCommand(LoadJobMaintenance);
         LoadServicesAdminCommand = new DelegateCommand(LoadServicesAdmin);
         // These two gates are re-evaluated against the license every time CanExecute is queried.
         LoadCheckAndRepairCommand = new DelegateCommand(LoadCheckAndRepair, () => _license.HasPremiumFeature(LicenseMenuItems.JobScheduling));
         LoadActionsCommand = new DelegateCommand(LoadActions, () => _license.HasPremiumFeature(LicenseMenuItems.Actions));

         BuildXamMenu();
         BuildToolbarXamMenu();
         
         // The About view is placed in the dock region at startup.
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Views.About));
      }
      #endregion

      #region Public Properties
      public ObservableCollection<Parameter> Configurations
      {
         get { return _configuration; }
         private set { SetProperty(ref _configuration, value, "Configurations"); }
      }

      public ObservableCollection<XamMenuItem> MenuItems
      {
         get { return _menuItems; }
         private set { SetProperty(ref _menuItems, value, "MenuItems"); }
      }

      public ObservableCollection<XamMenuItem> ToolbarItems
      {
         get { return _toolbarItems; }
         private set { SetProperty(ref _toolbarItems, value, "ToolbarItems"); }
      }

      /// <summary>
      /// Set by UpdateToolbarMenuItem; it becomes true only when the supplied toolbar collection
      /// has at least one item.
      /// </summary>
      public bool ToolbarVisibility
      {
         get { return _toolbarVisibility; }
         set { SetProperty(ref _toolbarVisibility, value, "ToolbarVisibility"); }
      }

      /// <summary>
      /// With a trial license, the expiration date is appended to the trial title resource.
      /// Otherwise, the product version and the premium features string fill the format
      /// placeholders of the pro title resource. Without a license, the about-menu text is used as
      /// the title.
      /// </summary>
      public string ShellTitle
      {
         get
         {
            if (_license != null)
            {
               return _license.IsTrial()
                  ? Resources.DraraLixTrialTitle + _license.GetExpirationDate()
                  : string.Format(Resources.DraraLixProTitle, _license.GetProductVersion(), _license.GetPremiumFeaturesString());
            }

            return Resources.MenuHelpAbout;
         }
      }

      /// <summary>
      /// Built once and cached. The feature checks run in priority order and the first match wins:
      /// a license with both Scada and PowerQuality takes the Scada branch. Without a license the
      /// getter returns null, and it tries again on every get.
      /// </summary>
      public ImageSource DraraLixLogo
      {
         get
         {
            if (_draraLixLogo != null)
            {
               return _draraLixLogo;
            }

            if (_license != null)
            {
               BitmapImage img = new BitmapImage();
               // The BitmapImage properties are set between BeginInit and EndInit, so the image
               // loads from UriSource once, at EndInit.
               img.BeginInit();
               if (_license.HasPremiumFeature(LicenseMenuItems.LoadControl))
               {
                  img.UriSource = new Uri("pack://application:,,,/DraraLix.Shell;component/Resources/Images/NordeLix_Logo_Premium_plus.png");
               }
               else if (_license.HasPremiumFeature(LicenseMenuItems.Scada))
               {
                  img.UriSource = new Uri("pack://application:,,,/DraraLix.Shell;component/Resources/Images/NordeLix_Logo_Premium_plus.png");
               }
               else if (_license.HasPremiumFeature(LicenseMenuItems.PowerQuality))
               {
                  img.UriSource = new Uri("pack://application:,,,/DraraLix.Shell;component/Resources/Images/NordeLix_Logo_Basic_plus.png");
               }
               else
               {
                  img.UriSource = new Uri("pack://application:,,,/DraraLix.Shell;component/Resources/Images/NordeLix_Logo_Basic.png");
               }
               img.EndInit();

               _draraLixLogo = img;
            }

            return _draraLixLogo;
         }
      }

      public ObservableCollection<Group> Groups
      {
         get { return _groups; }
         private set { SetProperty(ref _groups, value, "Groups"); }
      }

      /// <summary>
      /// Becomes true only after both collections have loaded without an exception.
      /// </summary>
      public bool Loaded
      {
         get { return _loaded; }
         private set { SetProperty(ref _loaded, value, "Loaded"); }
      }
      #endregion

      #region Commands
      public DelegateCommand LoadReportViewerCommand { get; private set; }
      public DelegateCommand LoadReportDesignerCommand { get; private set; }

      public DelegateCommand LoadHomeCommand { get; private set; }
      public DelegateCommand LoadInfoCommand { get; private set; }


      public DelegateCommand OkCommand { get; private set; }
      public DelegateCommand SaveCommand { get; private set; }
      public DelegateCommand CancelCommand { get; private set; }

      public DelegateCommand LoadOverviewCommand { get; private set; }
      public DelegateCommand LoadEnergyManagementCommand { get; private set; }
      public DelegateCommand LoadPowerQualityCommand { get; private set; }
      public DelegateCommand LoadScadaCommand { get; private set; }

      public DelegateCommand LoadConfigurationsCommand { get; private set; }
      public DelegateCommand LoadSerialPortsCommand { get; private set; }
      public DelegateCommand LoadLoggingCommand { get; private set; }

      public DelegateCommand LoadJobMaintenanceCommand { get; private set; }
      public DelegateCommand LoadPrintSourcesCommand { get; private set; }

      public DelegateCommand LoadServicesAdminCommand { get; private set; }

      public DelegateCommand LoadCheckAndRepairCommand { get; private set; }

      public DelegateCommand LoadActionsCommand { get; private set; }
      public DelegateCommand LoadActionLinesCommand { get; private set; }

      #endregion

      #region Private Functions
      /// <summary>
      /// Fills Configurations and Groups from the database and applies the container's culture to
      /// the resource lookups.
      /// </summary>
      private void LoadData()
      {
         // Without the schema nothing is loaded, no error is published, and Loaded stays false.
         if (!DraraLixDbSchema.Exists(_dbContext))
            return;

         Execute.OnUIThread(() =>
         {
            try
            {
               // The resource culture is replaced only when the resolved culture has a non-empty
               // Name. The invariant culture, whose Name is empty, leaves Resources.Culture as it
               // was. Any exception during resolution lands in the catch below.
               System.Globalization.CultureInfo culture = _uc.Resolve<System.Globalization.CultureInfo>();
               if (culture != null)
               {
                  if (!string.IsNullOrEmpty(culture.Name))
                  {
                     Resources.Culture = new System.Globalization.CultureInfo(culture.Name);
                  }
               }

               // Load pulls every row into the context. Local is then the context's in-memory
               // ObservableCollection of tracked entities, so items added or removed through it
               // are picked up by SaveChanges.
               _dbContext.Parameters.Load();
               Configurations = _dbContext.Parameters.Local;
               _dbContext.Groups.Load();
               Groups = _dbContext.Groups.Local;

               // Set last, so true means both loads succeeded.
               Loaded = true;
            }
            catch (Exception ex)
            {
               // The error is published instead of thrown, so the constructor still completes and
               // the shell opens without data.
               _ag.GetEvent<ErrorEvent>().Publish(Resources.ErrorLoadingData, ex);
            }
         });
      }

      /// <summary>
      /// The top-level order is Overview, Energy Management, Power Quality, Scada, Load Control,
      /// Tools and Settings. UpdateMenuItem keeps each item's position when it replaces one.
      /// </summary>
      private void BuildXamMenu()
      {
         ObservableCollection<XamMenuItem> menuItems = new ObservableCollection<XamMenuItem>();
         menuItems.Add(BuildOverViewXamMenu());
         menuItems.Add(BuildEnergyManagementXamMenu());
         menuItems.Add(BuildPowerQualityXamMenu());
         menuItems.Add(BuildScadaXamMenu());
         menuItems.Add(BuildLoadControlXamMenu());
         menuItems.Add(BuildToolsXamMenu());
         menuItems.Add(BuildSettingsXamMenu());

         MenuItems = menuItems;
      }
      /// <summary>
      /// A hidden placeholder that holds its slot until the sources view model supplies the real
      /// item. Its header must equal Resources.MenuOverview, which UpdateOverviewMenuItem matches
      /// on. The energy, power-quality and scada placeholders below work the same way.
      /// </summary>
      private XamMenuItem BuildOverViewXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/overview.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuOverview;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         menuItem.IsVisible = false;

         return menuItem;
      }
      private XamMenuItem BuildEnergyManagementXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/energy_management.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuEnergyManagement;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         menuItem.IsVisible = false;

         return menuItem;
      }
      private XamMenuItem BuildPowerQualityXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/power-quality.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuPowerQuality;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         menuItem.IsVisible = false;

         return menuItem;
      }
      private XamMenuItem BuildScadaXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/scada.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuScada;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         menuItem.IsVisible = false;

         return menuItem;
      }
      /// <summary>
      /// No handler in this class replaces this placeholder, so it stays hidden.
      /// </summary>
      private XamMenuItem BuildLoadControlXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/load_control.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuLoadControl;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         menuItem.IsVisible = false;

         return menuItem;
      }
      /// <summary>
      /// The job-maintenance and actions items are added only when the license has the feature at
      /// construction time. Printer configuration, logging and services admin are always added.
      /// </summary>
      private XamMenuItem BuildToolsXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/tools.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuTools;
         menuItem.FontFamily = new FontFamily("Segoe UI");
         
         #region Tools
         if (_license.HasPremiumFeature(LicenseMenuItems.JobScheduling))
         {
            XamMenuItem miMaintenance = new XamMenuItem();
            TextBlock maintenanceHeader = new TextBlock();
            maintenanceHeader.Text = Resources.MenuToolsJobMaintenance;
            miMaintenance.Header = maintenanceHeader;

            // This copies the command reference, so LoadJobMaintenanceCommand must already be
            // assigned.
            miMaintenance.Command = LoadJobMaintenanceCommand;
            menuItem.Items.Add(miMaintenance);
         }

         if (_license.HasPremiumFeature(LicenseMenuItems.Actions))
         {
            XamMenuItem miActions = new XamMenuItem();
            TextBlock actionsHeader = new TextBlock();
            actionsHeader.Text = Resources.MenuToolsActions;
            miActions.Header = actionsHeader;

            miActions.Command = LoadActionsCommand;
            menuItem.Items.Add(miActions);
         }

         XamMenuItem miPrinterConfiguration = new XamMenuItem();
         TextBlock printerConfigurationHeader = new TextBlock();
         printerConfigurationHeader.Text = Resources.MenuToolsPrinterConfiguration;
         miPrinterConfiguration.Header = printerConfigurationHeader;
         miPrinterConfiguration.Command = LoadPrintSourcesCommand;
         menuItem.Items.Add(miPrinterConfiguration);

         XamMenuItem miLogging = new XamMenuItem();
         TextBlock loggingHeader = new TextBlock();
         loggingHeader.Text = Resources.MenuToolsLogging;
         miLogging.Header = loggingHeader;
         miLogging.Command = LoadLoggingCommand;
         menuItem.Items.Add(miLogging);

         XamMenuItem miServicesAdmin = new XamMenuItem();
         TextBlock servicesAdminHeader = new TextBlock();
         servicesAdminHeader.Text = Resources.MenuToolsServicesAdmin;
         miServicesAdmin.Header = servicesAdminHeader;
         miServicesAdmin.Command = LoadServicesAdminCommand;
         menuItem.Items.Add(miServicesAdmin);
         #endregion

         return menuItem;
      }
      /// <summary>
      /// The Settings submenu always holds its three items, with no license checks.
      /// </summary>
      private XamMenuItem BuildSettingsXamMenu()
      {
         XamMenuItem menuItem = new XamMenuItem();

         var icon = new Image();
         icon.Source = new BitmapImage(new Uri(@"/Resources/Images/settings.png", UriKind.Relative));
         menuItem.Icon = icon;

         menuItem.Header = Resources.MenuSettings;
         menuItem.FontFamily = new FontFamily("Segoe UI");

         #region Configurations
         XamMenuItem configItem = new XamMenuItem();
         TextBlock configHeader = new TextBlock();
         configHeader.Text = Resources.MenuToolsConfigurations;
         configItem.Header = configHeader;

         configItem.Command = LoadConfigurationsCommand;
         menuItem.Items.Add(configItem);
         #endregion

         #region Ports
         XamMenuItem portsItem = new XamMenuItem();
         TextBlock portsHeader = new TextBlock();
         portsHeader.Text = Resources.MenuSettingsPorts;
         portsItem.Header = portsHeader;

         portsItem.Command = LoadSerialPortsCommand;
         menuItem.Items.Add(portsItem);
         #endregion

         #region Load Control
         XamMenuItem loadControlItem = new XamMenuItem();
         TextBlock loadControlHeader = new TextBlock();
         loadControlHeader.Text = Resources.MenuSettingsLoadControl;
         loadControlItem.Header = loadControlHeader;

         loadControlItem.Command = LoadScadaCommand;
         menuItem.Items.Add(loadControlItem);
         #endregion

         return menuItem;
      }

      /// <summary>
      /// The event payload is ignored. Unlike the other three handlers, this one has no license
      /// check, so the overview item is installed whenever the sources view model resolves.
      /// </summary>
      private void UpdateOverviewMenuItem(object ignore)
      {
         if (_sourcesVm == null)
            _sourcesVm = _uc.Resolve<ISourcesViewModel>();

         if (_sourcesVm != null)
         {
            // The item is stored before RaiseCanExecuteChanged, so the CanExecute lambda sees the
            // new item and its IsVisible value.
            _overviewMenu = _sourcesVm.OverviewMenuItem;

            LoadOverviewCommand.RaiseCanExecuteChanged();

            UpdateMenuItem(Resources.MenuOverview, _sourcesVm.OverviewMenuItem);
         }
      }

      private void UpdateEnergyManagementMenuItem(object ignore)
      {
         // An unlicensed feature returns before resolving anything, so the placeholder stays
         // hidden and LoadEnergyManagementCommand stays disabled.
         if (!_license.HasPremiumFeature(LicenseMenuItems.EnergyManagement))
         {
            return;
         }

         if (_energyVm == null)
            _energyVm = _uc.Resolve<IEnergyManagementViewModel>();

         if (_energyVm != null)
         {
            // Only a non-null menu item replaces the placeholder; otherwise the menu and command
            // stay as they were.
            if (_energyVm.MenuItem != null)
            {
               _energyManagementMenu = _energyVm.MenuItem;

               LoadEnergyManagementCommand.RaiseCanExecuteChanged();

               UpdateMenuItem(Resources.MenuEnergyManagement, _energyVm.MenuItem);
            }
         }
      }

      private void UpdatePowerQualityMenuItem(object ignore)
      {
         // The same license gate as energy management, here for power quality.
         if (!_license.HasPremiumFeature(LicenseMenuItems.PowerQuality))
         {
            return;
         }

         if (_powerQualityVm == null)
            _powerQualityVm = _uc.Resolve<IPowerQualityViewModel>();

         if (_powerQualityVm != null)
         {
            _powerQualityMenu = _powerQualityVm.MenuItem;

            LoadPowerQualityCommand.RaiseCanExecuteChanged();

            UpdateMenuItem(Resources.MenuPowerQuality, _powerQualityVm.MenuItem);
         }
      }

      private void UpdateScadaMenuItem(object ignore)
      {
         // The same license gate, here for the Scada feature.
         if (!_license.HasPremiumFeature(LicenseMenuItems.Scada))
         {
            return;
         }

         if (_scadaVm == null)
            _scadaVm = _uc.Resolve<IScadaViewModel>();

         if (_scadaVm != null)
         {
            _scadaMenu = _scadaVm.MenuItem;

            LoadScadaCommand.RaiseCanExecuteChanged();

            UpdateMenuItem(Resources.MenuScada, _scadaVm.MenuItem);
         }
      }

      /// <summary>
      /// Receives the whole toolbar collection from the publisher and replaces ToolbarItems with
      /// it.
      /// </summary>
      private void UpdateToolbarMenuItem(ObservableCollection<XamMenuItem> toolbarItems)
      {
         ToolbarItems = toolbarItems;
         // For example, a null payload gives false, an empty collection gives false, and three
         // items give true.
         ToolbarVisibility = toolbarItems != null && toolbarItems.Count > 0;
      }

      /// <summary>
      /// Replaces the top-level item whose header text equals menuHeader, compared
      /// case-insensitively in the current culture. A later event finds the slot again only if the
      /// new item's Header.ToString() also equals that resource text.
      /// </summary>
      private void UpdateMenuItem(string menuHeader, XamMenuItem newMenuItem)
      {
         XamMenuItem menuItem = MenuItems.FirstOrDefault(m => m.Header.ToString().Equals(menuHeader, StringComparison.CurrentCultureIgnoreCase));

         // When no header matches, a warning is published and the menu is left unchanged.
         if (menuItem == null)
         {
            _ag.GetEvent<WarningEvent>().Publish(string.Format(Resources.ValidationErrorsOnField, menuHeader));
            return;
         }

         // Removing and then inserting at the same index keeps the position. For example, energy
         // management at index 1 is removed, the list shrinks, and the new item is inserted back
         // at index 1.
         int index = MenuItems.IndexOf(menuItem);

         if (index < 0)
            return;

         bool result = MenuItems.Remove(menuItem);

         MenuItems.Insert(index, newMenuItem);
      }

      #endregion

      #region Command Handlers

      /// <summary>
      /// The toolbar starts as an empty collection. ToolbarVisibility stays false until a toolbar
      /// update event arrives.
      /// </summary>
      private void BuildToolbarXamMenu()
      {
         ToolbarItems = new ObservableCollection<XamMenuItem>();
      }

      /// <summary>
      /// Writes all tracked changes in the shared context. The About view is registered only when
      /// the save succeeds; a failure is published as an error.
      /// </summary>
      private void Ok()
      {
         Exception ex = null;

         try
         {
            int nchanges = _dbContext.SaveChanges();

            _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Views.About));
         }
         catch (Exception e)
         {
            ex = e;
            _ag.GetEvent<ErrorEvent>().Publish(Resources.ErrorSavingData, ex);
         }
      }

      /// <summary>
      /// The same save as Ok, but with no view change afterwards.
      /// </summary>
      private void Save()
      {
         Exception ex = null;

         try
         {
            int nchanges = _dbContext.SaveChanges();
         }
         catch (Exception e)
         {
            ex = e;
            _ag.GetEvent<ErrorEvent>().Publish(Resources.ValidationErrorsOnField, ex);
         }
      }

      /// <summary>
      /// Delegates to DraraLixDbSchema.ClearTableData. Any exception is published as an error
      /// instead of being thrown.
      /// </summary>
      private void Cancel()
      {
         Exception ex = null;

         try
         {
            DraraLixDbSchema.ClearTableData(_dbContext);
         }
         catch (Exception e)
         {
            ex = e;
            _ag.GetEvent<ErrorEvent>().Publish(Resources.ErrorLoadingData, ex);
         }
      }

      /// <summary>
      /// Fetches the report data set for the computed start and end dates; any error comes back
      /// through errorMessage.
      /// </summary>
      private void LoadReportViewer()
      {
         string errorMessage = null;

         // ConvertToDateTime is called on the literal 1, and the two results are used as the
         // report's start and end dates.
         DateTime startDate = 1.ConvertToDateTime();
         DateTime endDate = 1.ConvertToDateTime();

         var dsReport = DataSetHelper.GetAllReportsDetails(startDate, endDate, "Reports", true, ref errorMessage);

         Dictionary<string, object> propertiesDictionary = new Dictionary<string, object>();
         propertiesDictionary.Add("StartDate", startDate);
         propertiesDictionary.Add("EndDate", endDate);

         // The error is checked only after the fetch and the dictionary are built. When an error
         // is present, it is shown in a message box and no preview event is published.
         if (!string.IsNullOrEmpty(errorMessage))
         {
            MessageBox.Show(errorMessage);
            return;
         }

         // The preview message carries the data set and the StartDate and EndDate entries for the
         // report.
         _ag.GetEvent<ShowReportPreviewEvent>().Publish(new ShowReportPreviewMessage("Reports", dsReport, "Report", propertiesDictionary));
      }

      /// <summary>
      /// Uses the same data fetch as LoadReportViewer, but publishes a design request instead of a
      /// preview.
      /// </summary>
      private void LoadReportDesigner()
      {
         string errorMessage = null;

         DateTime startDate = 1.ConvertToDateTime();
         DateTime endDate = 1.ConvertToDateTime();

         var dsReport = DataSetHelper.GetAllReportsDetails(startDate, endDate, "Reports", true, ref errorMessage);

         Dictionary<string, object> propertiesDictionary = new Dictionary<string, object>();
         propertiesDictionary.Add("StartDate", startDate);
         propertiesDictionary.Add("EndDate", endDate);

         _ag.GetEvent<ShowReportDesignEvent>().Publish(new ShowReportDesignMessage("Reports", "EldaTia Report", dsReport, "Report", propertiesDictionary));
      }

      /// <summary>
      /// Registers two views into the same dock region: About first, then the print Sources view.
      /// </summary>
      private void LoadHome()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Views.About));
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Sources.Views.Print.Sources));
      }

      private void LoadInfo()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Views.About));
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Views.Home));
      }
      [Localizable(false)]
      private void LoadOverview()
      {
         // The feature views are opened through aggregator events with a null payload, not through
         // region registration here. The three methods below do the same for their own events.
         _ag.GetEvent<ShowOverviewEvent>().Publish(null);
      }

      [Localizable(false)]
      private void LoadEnergyManagement()
      {
         _ag.GetEvent<ShowEnergyManagementEvent>().Publish(null);
      }

      [Localizable(false)]
      private void LoadPowerQuality()
      {
         _ag.GetEvent<ShowPowerQualityEvent>().Publish(null);
      }

      [Localizable(false)]
      private void LoadScada()
      {
         _ag.GetEvent<ShowScadaDesignerEvent>().Publish(null);
      }

      [Localizable(false)]
      private void LoadConfigurations()
      {
         // The remaining loaders each register a single view type into the dock region.
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(BaseData.Views.Configurations));
      }

      [Localizable(false)]
      private void LoadSerialPorts()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(BaseData.Views.SerialPortsView));
      }

      [Localizable(false)]
      private void LoadLogging()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(BaseData.Views.LogItems));
      }

      [Localizable(false)]
      private void LoadJobMaintenance()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Scheduling.Jobs.Views.JobsView));
      }

      private void LoadPrintSources()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Sources.Views.Print.Sources));
      }

      [Localizable(false)]
      private void LoadActions()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Actions.Views.Actions.Actions));
      }

      [Localizable(false)]
      private void LoadServicesAdmin()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Actions.Views.ServicesAdmin));
      }

      [Localizable(false)]
      private void LoadCheckAndRepair()
      {
         _rg.RegisterViewWithRegion(RegionNames.DockRegion, typeof(Actions.Views.CheckAndRepair));
      }
      #endregion

      /// <summary>
      /// Navigates away from the views shown in the regions, so they can finish their work (as
      /// INavigationAware.OnNavigatedFrom) before the window closes.
      /// </summary>
      public System.Threading.Tasks.Task DeactivateCurrentItem()
      {
         // The context is built from an empty relative Uri and is only passed to OnNavigatedFrom.
         NavigationContext context = new NavigationContext(new Uri(string.Empty, UriKind.Relative));
         foreach (IRegion region in _rg.Regions)
         {
            // ToList takes a snapshot, so a view that leaves the region during OnNavigatedFrom
            // does not change the collection being enumerated.
            foreach (object view in region.ActiveViews.ToList())
            {
               // Checks the view itself first and then its DataContext, so a view model that
               // implements INavigationAware and sits behind a FrameworkElement is also reached.
               INavigationAware aware = view as INavigationAware ?? (view as FrameworkElement)?.DataContext as INavigationAware;
               if (aware != null)
                  aware.OnNavigatedFrom(context);
            }
         }

         // All the work above is synchronous, so an already-completed task is returned.
         return System.Threading.Tasks.Task.FromResult(true);
      }
   }
}
