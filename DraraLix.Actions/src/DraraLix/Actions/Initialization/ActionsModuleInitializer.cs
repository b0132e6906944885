/*
 * Registers the actions module's view models and four named views in a Unity container when Prism
 * loads the module, then builds the base view model once.
 */
using App.Core;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using DraraLix.Actions.Interfaces;
using DraraLix.Actions.ViewModels;
using DraraLix.Actions.Views;
using DraraLix.Actions.Views.Actions;
using System;

namespace DraraLix.Actions.Initialization
{
	public class ActionsModuleInitializer : IModule
	{
		private readonly IUnityContainer _container;

		public ActionsModuleInitializer(IUnityContainer container)
		{
			this._container = container;
		}

		public void Initialize()
		{
			try
			{
				UnityContainerExtensions.RegisterType<IBaseViewModel, BaseViewModel>(this._container, new ContainerControlledLifetimeManager());
				// No lifetime manager, so each resolve builds a new ActionsViewModel, unlike the
				// three singletons.
				UnityContainerExtensions.RegisterType<IActionsViewModel, ActionsViewModel>(this._container);
				UnityContainerExtensions.RegisterType<IServiceViewModel, ServiceViewModel>(this._container, new ContainerControlledLifetimeManager());
				UnityContainerExtensions.RegisterType<IRecoverViewModel, RecoverViewModel>(this._container, new ContainerControlledLifetimeManager());
				// Views map to object under a name, so callers must resolve them with that exact
				// name string.
				UnityContainerExtensions.RegisterType<object, ServicesAdmin>(this._container, "ServicesSection");
				UnityContainerExtensions.RegisterType<object, Views.Actions.Actions>(this._container, "ActionSection");
				UnityContainerExtensions.RegisterType<object, ActionLines>(this._container, "ActionLinesSection");
				UnityContainerExtensions.RegisterType<object, CheckAndRepair>(this._container, "CheckAndRepairSection");
				// Runs after all registrations and creates the singleton now; later resolves
				// return this same instance.
				UnityContainerExtensions.Resolve<IBaseViewModel>(this._container);
			}
			catch (Exception ex)
			{
				// Failure is reported, then rethrown with its stack intact, so module loading
				// still fails.
				ExceptionLogger.Report(ex, this);
				throw;
			}
		}
	}
}
