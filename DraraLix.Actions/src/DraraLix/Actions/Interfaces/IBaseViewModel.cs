/*
 * Declares three parameterless Prism DelegateCommand properties that any implementing view model
 * must expose.
 */
using Microsoft.Practices.Prism.Commands;


namespace DraraLix.Actions.Interfaces
{
    public interface IBaseViewModel
    {

        DelegateCommand LoadServicesAdminCommand { get; }

        DelegateCommand LoadCheckAndRepairCommand { get; }

        DelegateCommand LoadActionsCommand { get; }
    }
}
