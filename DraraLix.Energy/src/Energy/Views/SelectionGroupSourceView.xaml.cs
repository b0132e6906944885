using System.Windows.Controls;
using DraraLix.Common.Interfaces;

namespace DraraLix.Energy.Views
{
    /// <summary>
    /// Interaction logic for SelectionGroupSourceView.xaml: the channels of a group's source.
    /// </summary>
    public partial class SelectionGroupSourceView : UserControl
    {
        public SelectionGroupSourceView(IEnergyManagementViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
