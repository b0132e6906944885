/*
 * Declares a view model holding LogItem entries in an observable collection, with OK and refresh
 * commands.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.DataLayer.DataClasses;
using System.Collections.ObjectModel;
using System.Security.Policy;

namespace DraraLix.BaseData.Interfaces   
{
    public interface ILogItemsViewModel
    {
        /// <summary>
        /// ObservableCollection tells bound lists when items are added or removed.
        /// </summary>
        ObservableCollection<LogItem> LogItems { get; set; }
        DelegateCommand OkCommand { get; }
        DelegateCommand RefreshCommand { get; }
    }
}
