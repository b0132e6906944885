/*
 * Declares a minimal graph view model contract with only two parameterless Prism commands, one for
 * a history list and one for a history graph, and no inherited interface.
 */
using System;
using System.Xml.Serialization;
using DataObjects = DraraLix.DataLayer.DataClasses;
using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Helpers;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using DraraLix.Scada.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace DraraLix.Scada.Interfaces
{
    public interface IGraphViewModel 
    {
        

        #region Delegate commands
        DelegateCommand LoadHistoryListCommand { get; }
        DelegateCommand LoadHistoryGraphCommand { get; }
        #endregion

    }

    
}
