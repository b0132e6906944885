/*
 * Wraps a FastReport preview control in a WinForms user control and exposes it so a prepared
 * report can be shown in it.
 */
namespace DraraLix.Reports.Forms
{
    public partial class ucReportViewer : System.Windows.Forms.UserControl
    {
        public ucReportViewer()
        {
            InitializeComponent();
        }

        public FastReport.Preview.PreviewControl PreviewControl
        {
            get
            {
                return pcMain;
            }
        }
    }
}
