using System;
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using LogicNP.CryptoLicensing;
using DraraLix.Common.Constants;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Licensing;
using DraraLix.Runtime.Helpers;
using DraraLix.Runtime.Interfaces;
using DraraLix.Runtime.ViewModels;
using DraraLix.Runtime.Views;

namespace DraraLix.Runtime
{
    /// <summary>
    /// Builds the runtime's container, creates its window and then initializes the SCADA module, so that
    /// the window's view model already listens to the menu the module publishes.
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>The module initializers, in the order they are initialized.</summary>
        private static readonly Type[] ModuleInitializers =
        {
            typeof(DraraLix.Scada.Initialization.ScadaModuleInitializer),  // 018 Scada: menu, screens, history
        };

        private readonly IUnityContainer _container = new UnityContainer();

        // Kept here as well as in the container: the dialog manager's subscriptions are weak.
        private RuntimeDialogManager _dialogManager;

        /// <summary>The window, or null when its database test has shut the application down.</summary>
        public Shell Run()
        {
            ConfigureContainer();
            GraphHelper.GraphHelperInitialize(_container.Resolve<IEventAggregator>());

            // The window tests the database before it builds itself, but the context it makes for that
            // test and the view model it is handed reach the database as they are made (the context
            // runs its migrations): the start tests it first and, when that fails, closes as the
            // window would.
            if (!DatabaseReachable())
            {
                MessageBox.Show(Cultures.arabic.MIXED_MODE_AUTH_ERR);
                Application.Current.Shutdown();
                return null;
            }
            Shell shell = _container.Resolve<Shell>();
            if (!shell.IsInitialized)
                return null;
            RegionManager.SetRegionManager(shell, _container.Resolve<IRegionManager>());

            foreach (Type moduleType in ModuleInitializers)
                ((IModule)_container.Resolve(moduleType)).Initialize();

            return shell;
        }

        private static bool DatabaseReachable()
        {
            try
            {
                using (DraraLixDbContext db = new DraraLixDbContext())
                {
                    return db.TestConnection();
                }
            }
            catch (Exception e)
            {
                LoggingManager.LogException(e);
                return false;
            }
        }

        private void ConfigureContainer()
        {
            _container.RegisterInstance(typeof(IEventAggregator), new EventAggregator(), new ContainerControlledLifetimeManager());
            _container.RegisterInstance(typeof(IRegionManager), new RegionManager(_container), new ContainerControlledLifetimeManager());
            // The runtime's own licence file under the program data folder; no validation key is given.
            _container.RegisterInstance(typeof(ProductLicense), new ProductLicense(LicenseStorageMode.ToFile,
                Path.Combine(DraraLixDirectories.GetApplicationDataDir(), Properties.Settings.Default.RuntimeLicenseFile), string.Empty),
                new ContainerControlledLifetimeManager());
            // "default" is the user's UI culture.
            string culture = Properties.Settings.Default.Culture;
            _container.RegisterInstance(typeof(CultureInfo),
                culture == "default" ? CultureInfo.CurrentUICulture : CultureInfo.GetCultureInfo(culture),
                new ContainerControlledLifetimeManager());

            _container.RegisterType<IRuntimeViewModel, RuntimeViewModel>(new ContainerControlledLifetimeManager());

            _dialogManager = new RuntimeDialogManager(_container);
            _container.RegisterInstance(typeof(RuntimeDialogManager), _dialogManager, new ContainerControlledLifetimeManager());

            _container.RegisterType<object, InfoView>(ViewNames.InfoView);
            _container.RegisterType<object, LicenseView>(ViewNames.LicenseView);
            _container.RegisterType<object, EmptyView>(ViewNames.EmptyView);
        }
    }
}
