/*
 * Services administration view that binds the service view model, applies the default language
 * culture and builds its XAML. It then calls FindResource for MetroButtonTemplate, which throws
 * ResourceNotFoundException if no resource with that key can be reached from this control.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Mvvm;
using DraraLix.Common.Constants;
using DraraLix.Actions.Interfaces;
using DraraLix.Actions.ViewModels;
using DraraLix.Resources.Localization;
using DraraLix.DataLayer;

namespace DraraLix.Actions.Views
{
    /// <summary>
    ///     Interaction logic for ServicesAdmin.xaml
    /// </summary>
    public partial class ServicesAdmin : UserControl
    {
        public ServicesAdmin(IServiceViewModel vm)
        {
            // Here DataContext is set before InitializeComponent, so bindings already have their
            // source when the XAML is built.
            this.DataContext = vm;

            //Languages
            this.SetCulture(LanguagesManager.GetCulture(ConfigurationData.CFG.AppSettings.Settings.DefaultLanguage));

            this.InitializeComponent();

            this.FindResource("MetroButtonTemplate");

        }
    }
}
