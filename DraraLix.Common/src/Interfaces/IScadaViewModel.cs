/*
 * Contract for a SCADA view model: configuration and screen collections, a Loaded flag and load
 * commands. Only LoadScreenCommand takes a parameter, a nullable int, so null may arrive. No
 * PropertyChanged event is declared here.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using Infragistics.Controls.Menus;

namespace DraraLix.Common.Interfaces
{
    public interface IScadaViewModel
    {
        XamMenuItem MenuItem { get; }
        ObservableCollection<Parameter> Configurations { get; }
        ObservableCollection<Screen> Screens { get; }
        bool Loaded { get; }
        DelegateCommand LoadScreenConfigCommand { get; }
        DelegateCommand LoadScreenDesignerCommand { get; }
        DelegateCommand LoadHistoryListCommand { get; }
        DelegateCommand LoadHistoryGraphCommand { get; }
        DelegateCommand<int?> LoadScreenCommand { get; }
    }
}
