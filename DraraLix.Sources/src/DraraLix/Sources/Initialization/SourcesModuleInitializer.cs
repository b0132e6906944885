/*
 * Entry point of the sources module. Initialize creates the dialog manager so its event
 * subscriptions are in place, registers three view models as container singletons, and registers
 * the views as objects under string names. It then resolves two of the view models so they are
 * built at once.
 */
using DraraLix.Helpers;
using DraraLix.Sources.Helpers;
using System;

using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.Sources.Interfaces;
using DraraLix.Sources.ViewModels;
using DraraLix.Sources.Views;
using DraraLix.Sources.Views.Wizard;
using DraraLix.Sources.Views.Print;
using DraraLix.Sources.Views.History;

namespace DraraLix.Sources.Initialization
{
    public class SourcesModuleInitializer : IModule
    {
        private readonly IUnityContainer _container;

        public SourcesModuleInitializer(IUnityContainer container)
        {
            _container = container;
        }

        public void Initialize()
        {
            try
            {
                // Registering the manager as an instance with a container-controlled lifetime
                // keeps it referenced, which its weakly held event subscriptions rely on.
                this._container.RegisterInstance(typeof(SourcesDialogManager), new SourcesDialogManager(this._container), new ContainerControlledLifetimeManager());
                      
                this._container.RegisterType<ISourcesViewModel, SourcesViewModel>(new ContainerControlledLifetimeManager());
                this._container.RegisterType<IAddSourceWizardViewModel, AddSourceWizardViewModel>(new ContainerControlledLifetimeManager());
                this._container.RegisterType<IHistoryDataViewModel, HistoryDataViewModel>(new ContainerControlledLifetimeManager());
                
                // Named object registrations with no lifetime manager make the container build a
                // new view on every resolve by that name.
                this._container.RegisterType<object, OverView>("OverView");
                this._container.RegisterType<object, GroupView>("GroupView");
                this._container.RegisterType<object, SourceView>("SourceView");
                this._container.RegisterType<object, Views.Print.Sources>("SourcesPrintView");
                
                this._container.RegisterType<object, AddSourceWizard>("AddSourceWizard");
                this._container.RegisterType<object, HistoryList>("HistoryList");
                this._container.RegisterType<object, HistoryGraph>("HistoryGraph");

                // Resolving builds these singletons now instead of on first use; the results are
                // discarded because the container keeps them.
                this._container.Resolve<ISourcesViewModel>();
                this._container.Resolve<IHistoryDataViewModel>();
            }
            catch (Exception ex)
            {
                Logging.Log.Error(this, ex);
                throw;
            }
        }

    }
        
          
}
