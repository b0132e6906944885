using Infragistics.Controls.Grids;
using DraraLix.Scheduling.Jobs.Interfaces;

namespace DraraLix.Scheduling.Jobs.Views
{
    /// <summary>
    /// Job maintenance view (registered as "JobsView"): the scheduled jobs with refresh, delete and OK.
    /// </summary>
    public partial class JobsView
    {
        private readonly IJobMaintenanceViewModel _vm;

        public JobsView(IJobMaintenanceViewModel vm)
        {
            _vm = vm;
            InitializeComponent();
            DataContext = vm;
        }

        private void XgJobs_OnSelectedRowsCollectionChanged(object sender, SelectionCollectionChangedEventArgs<SelectedRowsCollection> e)
        {
            _vm.SelectedJobChangedCommand.Execute(xgJobs.SelectionSettings.SelectedRows);
        }
    }
}
