/*
 * Exposes three commands, and each one puts a different view into the workspace region through
 * NavigationService. They use the region manager held by the ValidatingViewModel base. The
 * commands are created only outside design mode, so in the designer they stay null.
 */
using System.ComponentModel;
using EmbeddedResources;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using DraraLix.BaseData.Interfaces;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.Interfaces;

namespace DraraLix.BaseData.ViewModels
{
    public class BaseDataViewModel : ValidatingViewModel, IBaseDataViewModel
    {

        #region Instance Members

        public BaseDataViewModel(IUnityContainer uc, IEventAggregator ag, IRegionManager rg)
            : base(uc, ag, rg) 
        { 
            // In the designer, skipping this block leaves all three command properties null, so
            // controls bound to them get no command.
            if (!IsInDesignMode)
            {
                LoadConfigurationsCommand = new DelegateCommand(LoadConfigurations);
                LoadGroupsCommand = new DelegateCommand(LoadGroups);
                LoadLoggingCommand = new DelegateCommand(LoadLogging);
            }
        }

        
        public DelegateCommand LoadConfigurationsCommand { get; private set; }
        
        public DelegateCommand LoadGroupsCommand { get; private set; }


        public DelegateCommand LoadLoggingCommand { get; private set; }

        #endregion

        #region Methods

        [Localizable(false)]
        private void LoadConfigurations()
        {

            // The three Load methods pass the same region name and differ only in the view key, so
            // a new screen needs one more key, method and command.
            NavigationService.LoadRegionContent(_rg, ModuleRegions.WORKSPACE_REGION, ModuleViews.BASEDATA_CONFIGURATIONS);

        }

        [Localizable(false)]
        private void LoadGroups()
        {

            NavigationService.LoadRegionContent(_rg, ModuleRegions.WORKSPACE_REGION, ModuleViews.BASEDATA_GROUPS);

        }


        [Localizable(false)]
        private void LoadLogging()
        {

            NavigationService.LoadRegionContent(_rg, ModuleRegions.WORKSPACE_REGION, ModuleViews.BASEDATA_LOGITEMS);

        }

        #endregion

    }

}
