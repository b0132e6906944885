using System;
using System.Diagnostics.CodeAnalysis;
using EmbeddedResources;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.BaseData.Helpers;
using DraraLix.BaseData.Interfaces;
using DraraLix.BaseData.Views;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.Interfaces;
using DraraLix.DataLayer.Models;

namespace DraraLix.BaseData.Initialization
{


	/// <summary>
	/// This is the Module Initializer class for this module, which implements
	/// IModule interface. An object of this class is initialized by the modular application.
	/// It helps integrating the "BaseData" module in the application.
	/// </summary>
	public class BaseDataModuleInitializer : IModule
	{

	    #region Initialization
		private readonly IUnityContainer _container;

		public BaseDataModuleInitializer(IUnityContainer container)
		{
			// All registrations in Initialize go into this container, which the module receives
			// from outside.
			_container = container;
		}

		public void Initialize()
		{
			// Any failure during registration is reported and then rethrown, so the module load
			// still fails and the application never keeps running with half the types registered.
			try
			{
				// Private BaseData Manager Class Instance
                _container.RegisterInstance(typeof(BaseDataDialogManager), new BaseDataDialogManager(_container), new ContainerControlledLifetimeManager());

				// View Models
				_container.RegisterType<IBaseDataViewModel, ViewModels.BaseDataViewModel>(new ContainerControlledLifetimeManager());
				// Every view model is registered with ContainerControlledLifetimeManager, so each
				// Resolve returns one shared instance and its state lasts across navigations.
				_container.RegisterType<IConfigurationViewModel, ViewModels.ConfigurationViewModel>(new ContainerControlledLifetimeManager());
				_container.RegisterType<ISerialPortsViewModel, ViewModels.SerialPortsViewModel>(new ContainerControlledLifetimeManager());
				_container.RegisterType<ILogItemsViewModel, ViewModels.LogItemsViewModel>(new ContainerControlledLifetimeManager());
				
                // Views (Navigation Targets)
                _container.RegisterType<object, Configurations>(ModuleViews.BASEDATA_CONFIGURATIONS);
				// Views are registered as object under a name, because region navigation resolves
				// targets by those names; the name must match the one used in navigation calls.
				_container.RegisterType<object, SerialPortsView>(ModuleViews.BASEDATA_SERIALPORTS);
				_container.RegisterType<object, LogItems>(ModuleViews.BASEDATA_LOGITEMS);

				// Resolve ViewModels/Views Interface
				_container.Resolve<IBaseDataViewModel>();				

			}			
			catch (Exception ex)
			{
				// Reporting comes before the rethrow, so the error is recorded even if the caller
				// swallows it.
				ExceptionReporter.OnUnhandledException(ex, this);
                throw;
            }
		}
	    #endregion


	}
}
