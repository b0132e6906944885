/*
 * Declares a view model over an observable list of SerialPort records with a single SerialPort,
 * add, delete, apply, OK and Cancel commands, and busy and refresh flags.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.DataLayer.DataClasses;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security.Policy;

namespace DraraLix.BaseData.Interfaces   
{
    public interface ISerialPortsViewModel : INotifyPropertyChanged
    {
        ObservableCollection<SerialPort> SerialPorts { get; set; }
        SerialPort SerialPort { get; set; }
        /// <summary>
        /// Generic over object, so the view can pass an argument when executing it.
        /// </summary>
        DelegateCommand<object> SelectedSerialPortChanged { get; }

        DelegateCommand OkCommand { get; }
        DelegateCommand ApplyCommand { get; }
        DelegateCommand CancelCommand { get; }
        DelegateCommand AddCommand { get; }
        DelegateCommand DeleteCommand { get; }

        /// <summary>
        /// Through INotifyPropertyChanged, implementers can notify bindings when these flags
        /// change.
        /// </summary>
        bool IsBusy { get; set; }
        bool RefreshNeeded { get; set; }
    }
}
