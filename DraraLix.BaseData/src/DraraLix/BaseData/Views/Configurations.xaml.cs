/*
 * Hosts the configuration view. The constructor sets the injected view model as DataContext and
 * stores the main window's DataContext in Tag before InitializeComponent loads the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using DraraLix.BaseData.Interfaces;
using DraraLix.Common.Constants;

namespace DraraLix.BaseData.Views
{
    /// <summary>
    /// Interaction logic for Configurations.xaml
    /// </summary>
    public partial class Configurations : UserControl
   {
        public Configurations(IConfigurationViewModel vm)
        {
            this.DataContext = vm;
            Tag = Application.Current.MainWindow.DataContext;
            InitializeComponent();
        }
    }
}
