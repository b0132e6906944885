/*
 * Sets up the SCADA module when the module system initializes it. It first checks the product
 * license for a feature and stops there if the feature is absent. Otherwise it registers the
 * dialog manager, the view models and the views in the Unity container, then creates two view
 * models at startup.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using DraraLix.Common.Interfaces;
using DraraLix.Licensing;
using DraraLix.Scada.Helpers;
using DraraLix.Scada.Interfaces;
using DraraLix.Scada.ViewModels;
using DraraLix.Scada.Views.History;
using DraraLix.Scada.Views.Screens;

namespace DraraLix.Scada.Initialization
{
    public class ScadaModuleInitializer : IModule
    {
        #region Member Variables

        private readonly IUnityContainer _container;
        private ProductLicense _license;

        #endregion

        #region Constructors

        public ScadaModuleInitializer(IUnityContainer container)
        {
            _container = container;
        }

        #endregion

        #region Methods
        
        public void Initialize()
		{
			// The license comes from the container, so it must be registered before this module
			// initializes.
			_license = _container.Resolve<ProductLicense>();
            // return if we don't have a valid license.
            if (!_license.License.IsFeaturePresentEx(12))
                return;
            // The dialog manager subscribes to events in its constructor, so it is built now and
            // kept for the life of the container.
            _container.RegisterInstance(typeof(ScadaDialogManager), new ScadaDialogManager(_container), new ContainerControlledLifetimeManager());
			// Each view model interface resolves to one shared instance. The views are registered
			// by full type name with the default lifetime, so each resolve by name builds a new
			// view.
			_container.RegisterType<IHistoryViewModel, HistoryViewModel>(new ContainerControlledLifetimeManager())
                .RegisterType<IScadaViewModel, ScadaViewModel>(new ContainerControlledLifetimeManager())
				.RegisterType<IScreensViewModel, ScreensViewModel>(new ContainerControlledLifetimeManager())
				.RegisterType<IDesignerViewModel, DesignerViewModel>(new ContainerControlledLifetimeManager())
				.RegisterType<object, HistoryList>(typeof(HistoryList).FullName)
				.RegisterType<object, HistoryGraph>(typeof(HistoryGraph).FullName)
				.RegisterType<object, ScreenConfig>(typeof(ScreenConfig).FullName)
				.RegisterType<object, ScreenDetails>(typeof(ScreenDetails).FullName)
				.RegisterType<object, Designer>(typeof(Designer).FullName)
				.RegisterType<object, Screen>(typeof(Screen).FullName)
				.RegisterType<object, HistoryView>(typeof(HistoryView).FullName);
			// Resolving these singletons here creates them during initialization instead of on
			// first use.
			_container.Resolve<IScadaViewModel>();
			_container.Resolve<IScreensViewModel>();
		}

		#endregion
	}
}
