/*
 * A WPF window hosting the WinForms report control; the dialog manager points a prepared report's
 * Preview at ReportViewerControl.PreviewControl, sets Owner to the main window and shows it
 * modally.
 */
using System.Windows;
using FastReport;
using FastReport.Data;
using FastReport.Preview;
using FastReport.Design;
using FastReport.Utils;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Reports.Forms;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Reports.Interfaces;

namespace DraraLix.Reports.Views
{
    public partial class ReportViewer : Window
    {
        public ReportViewer()
        {
            InitializeComponent();
        }

        #region Public Interface

        public ucReportViewer ReportViewerControl
        {
            get
            {
                return this.ReportViewerUC;
            }
        }
        #endregion
    }
}
