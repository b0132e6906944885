using System;
using System.Globalization;
using System.IO;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using LogicNP.CryptoLicensing;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Constants;
using DraraLix.Common.Helpers;
using DraraLix.Licensing;
using DraraLix.Shell.Helpers;
using DraraLix.Shell.Interfaces;
using DraraLix.Shell.ViewModels;
using DraraLix.Shell.Views;

namespace DraraLix.Shell
{
    /// <summary>
    /// Builds the client's container, creates the shell and then initializes the modules, so that the
    /// shell already listens to the menu events the modules publish while they initialize.
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>
        /// The module initializers, in the order they are initialized. Each module joins the client with
        /// one line here and a project reference in DraraLix.Shell.csproj.
        /// </summary>
        private static readonly Type[] ModuleInitializers =
        {
            typeof(DraraLix.Sources.Initialization.SourcesModuleInitializer),               // 008 Sources
            typeof(DraraLix.BaseData.Initialization.BaseDataModuleInitializer),             // 007 BaseData
            typeof(DraraLix.Scheduling.Jobs.Initialization.SchedulerModuleInitializer),     // 009 Scheduling
            typeof(DraraLix.Reports.Initialization.ReportsModuleInitializer),               // 014 Reports
            typeof(DraraLix.Actions.Initialization.ActionsModuleInitializer),               // 016 Actions
            typeof(DraraLix.Energy.Initialization.EnergyModuleInitializer),                 // 002 Energy
            typeof(DraraLix.PowerQuality.Initialization.PowerQualityModuleInitializer),     // 011 PowerQuality
            typeof(DraraLix.Scada.Initialization.ScadaModuleInitializer),                   // 018 Scada
        };

        private readonly IUnityContainer _container = new UnityContainer();

        // Kept here as well as in the container: the dialog manager's subscriptions are weak.
        private ShellDialogManager _dialogManager;

        /// <summary>The shell, or null when its licence check has shut the application down.</summary>
        public Shell Run()
        {
            UnityHelpers.DratavioShell = _container;
            ConfigureContainer();
            GraphHelper.GraphHelperInitialize(_container.Resolve<IEventAggregator>());

            Shell shell = _container.Resolve<Shell>();
            if (!shell.IsInitialized)
                return null;

            foreach (Type moduleType in ModuleInitializers)
                ((IModule)_container.Resolve(moduleType)).Initialize();

            _container.Resolve<IRegionManager>().RequestNavigate(RegionNames.MainRegion, ViewNames.StartView);
            return shell;
        }

        private void ConfigureContainer()
        {
            _container.RegisterInstance(typeof(IEventAggregator), new EventAggregator(), new ContainerControlledLifetimeManager());
            _container.RegisterInstance(typeof(IRegionManager), new RegionManager(_container), new ContainerControlledLifetimeManager());
            // The settings' keys are hidden strings, so the licence file is the setting's declared default;
            // no validation key is given.
            string licenseFile = (string)Properties.Settings.Default.Properties["ClientLicenseFile"].DefaultValue;
            _container.RegisterInstance(typeof(ProductLicense), new ProductLicense(LicenseStorageMode.ToFile,
                Path.Combine(Global.Constants.ConfigPath, licenseFile), string.Empty), new ContainerControlledLifetimeManager());
            _container.RegisterInstance(typeof(CultureInfo), CultureInfo.CurrentUICulture, new ContainerControlledLifetimeManager());

            _container.RegisterType<IShellViewModel, ShellViewModel>(new ContainerControlledLifetimeManager());
            _container.RegisterType<IWarningsViewModel, WarningsViewModel>(new ContainerControlledLifetimeManager());

            _dialogManager = new ShellDialogManager(_container);
            _container.RegisterInstance(typeof(ShellDialogManager), _dialogManager, new ContainerControlledLifetimeManager());

            _container.RegisterType<object, Home>(ViewNames.StartView);
            _container.RegisterType<object, About>(StringConst.SHELLINFOVIEW);
        }
    }
}
