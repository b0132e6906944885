/*
 * Sets up the energy feature as a Prism module. Initialize resolves the product license from the
 * Unity container and, only if the license check passes, registers a shared view model and four
 * views under navigation names, then builds the view model.
 */
using App;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using DraraLix.Common.Interfaces;
using DraraLix.Energy.Resources;
using DraraLix.Energy.ViewModels;
using DraraLix.Energy.Views;
using DraraLix.Energy.Views.Print;
using DraraLix.Licensing;

namespace DraraLix.Energy.Initialization
{
	public class EnergyModuleInitializer : IModule
	{
		private readonly IUnityContainer _container;

		private ProductLicense _license;

		public EnergyModuleInitializer(IUnityContainer container)
		{
			this._container = container;
		}

		public void Initialize()
		{
			this._license = this._container.Resolve<ProductLicense>(new ResolverOverride[0]);
			// When the check fails, the method returns before any registration, so none of this
			// module's views or its view model can be resolved.
			if (!StaticHolder53.aje(bu.aeu(this._license), 10))
			{
				return;
			}
			// The container-controlled lifetime makes every resolve of the interface return one
			// shared instance.
			this._container.RegisterType<IEnergyManagementViewModel, EnergyManagementViewModel>(new ContainerControlledLifetimeManager());
			this._container.RegisterType<object, EnergyView>(u.xg(1));
			this._container.RegisterType<object, SelectionGroupView>(u.xg(22));
			this._container.RegisterType<object, SelectionGroupSourceView>(u.xg(51));
			this._container.RegisterType<object, EnergyManagementReportView>(u.xg(80));
			// The names above are hidden strings (empty here); the view model navigates to these names.
			this._container.RegisterType<object, EnergyView>("EnergyManagementView");
			this._container.RegisterType<object, SelectionGroupView>("SelectionGroupView");
			this._container.RegisterType<object, SelectionGroupSourceView>("SelectionGroupSourceView");
			this._container.RegisterType<object, EnergyManagementReportView>("EnergyManagementReportsView");
			// Resolving here creates that single instance at module load; the result is discarded
			// because the container keeps it.
			this._container.Resolve<IEnergyManagementViewModel>();
		}
	}
}
