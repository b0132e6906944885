using System.Windows.Controls;
using DraraLix.Common.Interfaces;

namespace DraraLix.Energy.Views.Print
{
    /// <summary>
    /// Interaction logic for EnergyManagementReportView.xaml: a group's reports, their period, print preview
    /// and scheduling.
    /// </summary>
    public partial class EnergyManagementReportView : UserControl
    {
        public EnergyManagementReportView(IEnergyManagementViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
