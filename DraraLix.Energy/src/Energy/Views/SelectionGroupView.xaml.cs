using System.Windows.Controls;
using DraraLix.Common.Interfaces;

namespace DraraLix.Energy.Views
{
    /// <summary>
    /// Interaction logic for SelectionGroupView.xaml: a group's details and address, and its sources.
    /// </summary>
    public partial class SelectionGroupView : UserControl
    {
        public SelectionGroupView(IEnergyManagementViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
