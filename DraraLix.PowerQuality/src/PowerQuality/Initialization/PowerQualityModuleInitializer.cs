/*
 * Acts as a Prism module whose Initialize resolves the product license and does all its work only
 * if SingletonHolder448.Check returns true for Holder294.Get(license) and 11; otherwise the
 * container is left unchanged. On success it registers the dialog manager, six view-model
 * singletons and four named views, then resolves two view models. Any exception is reported and
 * rethrown, so module loading fails.
 */
namespace DraraLix.PowerQuality.Initialization
{
    using Microsoft.Practices.Prism.Modularity;
    using Microsoft.Practices.Unity;
    using DraraLix.Common.Interfaces;
    using DraraLix.Licensing;
    using DraraLix.PowerQuality.Helpers;
    using DraraLix.PowerQuality.Interfaces;
    using DraraLix.PowerQuality.ViewModels;
    using DraraLix.PowerQuality.Views;
    using DraraLix.PowerQuality.Views.Print;
    using Support;
    using System;

    public class PowerQualityModuleInitializer : IModule
    {
        private readonly IUnityContainer _container;
        /// <summary>
        /// Kept in a field after Initialize, although this class does not read it again.
        /// </summary>
        private DraraLix.Licensing.ProductLicense _license;

        public PowerQualityModuleInitializer(IUnityContainer container)
        {
            this._container = container;
        }

        public void Initialize()
        {
            try
            {
                // An empty override array means a plain resolution with no substituted
                // dependencies.
                this._license = this._container.Resolve<DraraLix.Licensing.ProductLicense>(new ResolverOverride[0]);
                if (SingletonHolder448.Check(Holder294.Get(this._license), 11))
                {
                    // The manager is built here, so its constructor subscribes to the dialog
                    // events right away, and the container-controlled lifetime keeps a strong
                    // reference to it.
                    this._container.RegisterInstance(typeof(PowerQualityDialogManager), new PowerQualityDialogManager(this._container), new ContainerControlledLifetimeManager());
                    // With a container-controlled lifetime, every Resolve of each of these
                    // interfaces returns one shared instance.
                    this._container.RegisterType<IPowerQualityViewModel, PowerQualityViewModel>(new ContainerControlledLifetimeManager());
                    this._container.RegisterType<IHistoricalViewModel, HistoricalViewModel>(new ContainerControlledLifetimeManager());
                    this._container.RegisterType<IImportExportViewModel, ImportExportViewModel>(new ContainerControlledLifetimeManager());
                    this._container.RegisterType<IEventsViewModel, EventsViewModel>(new ContainerControlledLifetimeManager());
                    this._container.RegisterType<IScopeAndTenMsViewModel, ScopeAndTenMsViewModel>(new ContainerControlledLifetimeManager());
                    this._container.RegisterType<IReportsViewModel, ReportsViewModel>(new ContainerControlledLifetimeManager());
                    // Views are registered against object under the enum member's name, for
                    // example "Historical"; with no lifetime manager, each resolve creates a new
                    // view.
                    this._container.RegisterType<object, HistoricalView>(ViewType.Historical.ToString());
                    this._container.RegisterType<object, PowerQualityReportView>(ViewType.Reports.ToString());
                    this._container.RegisterType<object, ImportExportView>(ViewType.ImportExport.ToString());
                    this._container.RegisterType<object, EventsView>(ViewType.Events.ToString());
                    // Creating these two singletons now, not on first use; the result is discarded
                    // because the container keeps the instance.
                    this._container.Resolve<IPowerQualityViewModel>();
                    this._container.Resolve<IScopeAndTenMsViewModel>();
                }
            }
            catch (Exception exception)
            {
                ExceptionHandler.Report(exception, this);
                throw;
            }
        }
    }
}
