using System;
using System.Windows.Controls;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.PowerQuality.Views.Print;

namespace DraraLix.PowerQuality.Views
{
    /// <summary>
    /// EN 50160 and PQ reports of a source: preview, design or schedule; the progress view covers it while a
    /// report is built.
    /// </summary>
    public partial class PowerQualityReportView : UserControl
    {
        private readonly ReportProgressView _progressView;

        public PowerQualityReportView(IReportsViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
            _progressView = new ReportProgressView(vm);
            vm.ShowProgressView += (s, e) => Dispatcher.BeginInvoke(new Action(() => { if (!grdMain.Children.Contains(_progressView)) grdMain.Children.Add(_progressView); }));
            vm.HideProgressView += (s, e) => Dispatcher.BeginInvoke(new Action(() => grdMain.Children.Remove(_progressView)));
        }
    }
}
