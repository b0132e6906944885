/*
 * Describes a view model over an observable list of Parameter items plus a single Parameter, with
 * OK and Cancel commands.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.DataLayer.DataClasses;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DraraLix.BaseData.Interfaces   
{
    public interface IConfigurationViewModel:INotifyPropertyChanged
    {
        ObservableCollection<Parameter> Parameters { get; set; }
        /// <summary>
        /// Settable alongside Parameters so a two-way binding can write the chosen item back.
        /// </summary>
        Parameter Parameter { get; set; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand OkCommand { get; }
     }
}
