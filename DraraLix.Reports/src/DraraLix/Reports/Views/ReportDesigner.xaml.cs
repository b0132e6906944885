/*
 * A WPF window shown modally by the dialog manager after Design is called on a report; it stores
 * the event aggregator and report view model it is given.
 */
using System.Windows;
using System.Windows.Controls;
using FastReport;
using FastReport.Data;
using FastReport.Design.PageDesigner;
using FastReport.Utils;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Events;
using DraraLix.Reports.Interfaces;
using DraraLix.Common.Messages;
using IMainReportViewModel = DraraLix.Reports.Interfaces.IMainReportViewModel;

namespace DraraLix.Reports.Views
{
    public partial class ReportDesigner : Window
    {
        #region Private Fields

        private IEventAggregator _ag;

        /// <summary>
        /// This is the container's single view model, already pointed at the chosen report.
        /// </summary>
        private IMainReportViewModel _reportViewModel;
        
        #endregion

        public ReportDesigner(IEventAggregator ag, IMainReportViewModel reportViewModel)
        {
            InitializeComponent();
            _ag = ag;
            _reportViewModel = reportViewModel;
        }
    }
}
