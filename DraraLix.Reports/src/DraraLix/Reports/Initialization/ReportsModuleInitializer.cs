/*
 * Registers the reports module's services in the Unity container when the module initializes: one
 * dialog manager, one report view model, and the two report windows under names. Constructing the
 * dialog manager subscribes it to the preview and design events, so registering that instance is
 * what turns event handling on.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Unity;
using DraraLix.Reports.Helpers;
using DraraLix.Reports.Interfaces;
using DraraLix.Reports.Views;
using DraraLix.Reports.ViewModels;
using System;

namespace DraraLix.Reports.Initialization
{
    public class ReportsModuleInitializer : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _aggregator;

        public ReportsModuleInitializer(IUnityContainer container)
        {
            _container = container;
            // The event aggregator is resolved once here and handed to the dialog manager.
            _aggregator = _container.Resolve<IEventAggregator>();
        }

        public void Initialize()
        {
            try
            {
                _container.RegisterInstance(typeof(ReportsDialogManager), new ReportsDialogManager(_container, _aggregator), new ContainerControlledLifetimeManager());
                // One instance per container, so each design dialog reuses the same view model and
                // the reports it has loaded.
                _container.RegisterType<IMainReportViewModel, MainReportViewModel>(new ContainerControlledLifetimeManager());
                /***********************************************************
                 * Named type -- important                                 *
                 **********************************************************/
                _container.RegisterType<object, ReportViewer>("ReportViewer");
                _container.RegisterType<object, ReportDesigner>("ReportDesigner");
            }
            catch (Exception ex)
            {
                LOGGER.Logger.LOG_ERROR(this, ex);
                throw;
            }
        }
    }
}
