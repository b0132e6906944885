using Infragistics.Controls.Menus;
using System.Windows.Controls;
using DraraLix.Common.Interfaces;

namespace DraraLix.Energy.Views
{
    /// <summary>
    /// Interaction logic for EnergyView.xaml: the groups' tree and the detail region of the selected group
    /// or source.
    /// </summary>
    public partial class EnergyView : UserControl
    {
        private readonly IEnergyManagementViewModel _vm;

        public EnergyView(IEnergyManagementViewModel vm)
        {
            _vm = vm;
            this.DataContext = vm;
            InitializeComponent();
            // The view model selects and focuses the tree's items itself.
            _vm.Tree = xdtSelectionGroups;
            // The tree shows the items the view model builds, again each time it rebuilds them.
            xdtSelectionGroups.DataSource = _vm.TreeItems;
            _vm.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "TreeItems") xdtSelectionGroups.DataSource = _vm.TreeItems;
            };
        }

        /// <summary>
        /// The node the operator makes active goes to the view model as the selected node.
        /// </summary>
        private void XdtSelectionGroups_OnActiveNodeChanged(object sender, ActiveNodeChangedEventArgs e)
        {
            _vm.SelectedNode = e.NewActiveTreeNode;
        }
    }
}
