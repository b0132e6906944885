/*
 * Declares the contract for a screen designer view model. It extends the screens contract with a
 * design canvas and background, the selected control, property grid definitions, and commands to
 * add, delete and copy SCADA controls. Callers edit the design through the commands and
 * CopyScadaControl rather than by replacing collections.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Charts;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.ExtensionMethods;
using DraraLix.Common.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Resources;
using DraraLix.Scada.Controls;

namespace DraraLix.Scada.Interfaces
{
    /// <summary>
    /// Redeclares the navigation methods already on IScreensViewModel with the same signatures, so
    /// one public method in an implementing class satisfies both.
    /// </summary>
    public interface IDesignerViewModel : IScreensViewModel
    {
        #region Commands
        //Toolbar
        ObservableCollection<XamMenuItem> ToolbarItems { get; }

        //Designer
        Screen DesignScreen { get; set; }
        Canvas DesignerCanvas { get; set; }
        /// <summary>
        /// Has no setter, so callers can only read the background; changes go through
        /// EditBackgroundCommand.
        /// </summary>
        BitmapImage DesignBackground { get; }

        ScadaControl SelectedDesignControl { get; set; }
        /// <summary>
        /// A System.Windows.Point that both the view and the view model can set.
        /// </summary>
        Point coordenadas { get; set; }
        Xceed.Wpf.Toolkit.PropertyGrid.PropertyDefinitionCollection PropertyDefinitions { get; }

        /// <summary>
        /// Adding takes a string parameter from the command source, while deleting takes the
        /// ScadaControl instance itself.
        /// </summary>
        DelegateCommand<string> AddScadaControlCommand { get; }
        DelegateCommand<ScadaControl> DeleteScadaControlCommand { get; }

        DelegateCommand ClearSelectedItemsCommand { get; }
        DelegateCommand EditBackgroundCommand { get; }
        DelegateCommand RefreshOtherImagesCommand { get; }
         
        #endregion

        #region Methods

        void OnNavigatedTo(NavigationContext navigationContext);
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
        /// <summary>
        /// Takes a new name and a left/top position together with the source control, and returns
        /// the resulting control.
        /// </summary>
        ScadaControl CopyScadaControl(ScadaControl source, string name, double left, double top);

        #endregion
    }
}
