/*
 * Declares the contract for a view model exposing three Prism commands, one each for
 * configurations, groups and logging.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.DataLayer.DataClasses;
using System.Security.Policy;

namespace DraraLix.BaseData.Interfaces   
{
    public interface IBaseDataViewModel
    {
        /// <summary>
        /// Get-only, so callers can only execute the command.
        /// </summary>
        DelegateCommand LoadConfigurationsCommand { get; }
        DelegateCommand LoadGroupsCommand { get; }
        DelegateCommand LoadLoggingCommand { get; }
    }
}
