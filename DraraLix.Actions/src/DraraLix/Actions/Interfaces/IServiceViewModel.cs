/*
 * Declares the bindable state for a screen that controls two services, a data collection service
 * and a scheduler service. Each service has status, user name, password and startup mode strings,
 * plus start, stop and restart commands. StartupModes supplies the choices for the mode fields.
 * Implementers raise PropertyChanged so the view follows changes.
 */
namespace DraraLix.Actions.Interfaces
{
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Mvvm;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    public interface IServiceViewModel
    {
        string StatusDataCollectionService { get; set; }
        string StatusSchedulerService { get; set; }
        string UserNameDataCollectionService { get; set; }
        string PasswordDataCollectionService { get; set; }
        string StartupModeDataCollectionService { get; set; }
        string UserNameSchedulerService { get; set; }
        string PasswordSchedulerService { get; set; }
        string StartupModeSchedulerService { get; set; }

        bool RefreshStatus { get; set; }
        /// <summary>
        /// A plain List, so adding or removing items in place raises no collection change
        /// notification.
        /// </summary>
        List<string> StartupModes { get; set; }

        /// <summary>
        /// Getter only, so the implementation decides whether each service's controls are enabled.
        /// </summary>
        bool DataCollectServiceControlEnabled { get; }
        bool SchedulerServiceControlEnabled { get; }

        #region commands
        DelegateCommand StartDataCollectionServiceCommand { get; }
        DelegateCommand StopDataCollectionServiceCommand { get; }
        DelegateCommand RestartDataCollectionServiceCommand { get; }
        DelegateCommand StartSchedulerServiceCommand { get; }
        DelegateCommand StopSchedulerServiceCommand { get; }
        DelegateCommand RestartSchedulerServiceCommand { get; }
        DelegateCommand OkCommand { get; }
        #endregion commands
        bool HasErrors { get; }
        string ErrorMessage { get; }
        bool IsBusy { get; set; }

        bool RefreshNeeded { get; set; }

        event PropertyChangedEventHandler PropertyChanged;
    }
}
