using System.IO;
using System.Windows.Forms;
using DraraLix.Reports.Forms;
using Xunit;

namespace DraraLix.Tests.Reports
{
    public class ReportViewerControlTests
    {
        [Fact]
        public void ReportFileShowsInTheViewerControlsPreview()
        {
            string file = Path.GetTempFileName();
            // The smallest report with one empty page, enough for Load and Prepare.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><Report><ReportPage Name=\"Page1\"/></Report>");
            using (Form form = new Form())
            {
                // As the report preview window does: the control from its designer half and resources,
                // the report loaded, prepared and pointed at the control's preview.
                ucReportViewer viewer = new ucReportViewer { Dock = DockStyle.Fill };
                form.Controls.Add(viewer);
                FastReport.Report report = new FastReport.Report();
                report.Load(file);
                report.Prepare();
                report.Preview = viewer.PreviewControl;
                report.ShowPrepared();
                form.Show();
                Application.DoEvents();

                Assert.Same(viewer, viewer.PreviewControl.Parent);
                Assert.True(viewer.PreviewControl.Visible);
                // The preview fills the viewer's client area exactly.
                Assert.Equal(viewer.ClientSize, viewer.PreviewControl.Size);
                report.Dispose();
            }
        }
    }
}
