using System;
using System.IO;
using System.Windows.Forms;
using DraraLix.Reports.Forms;

namespace ReportViewer
{
    /// <summary>
    /// Shows a report file in the reports module's WinForms viewer control, as the report preview window
    /// does: load the template, prepare it, point it at the control's preview and show it.
    /// Usage: ReportViewer.exe [report file], by default Sample.frx beside the program.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.frx");
            Application.EnableVisualStyles();
            var viewer = new ucReportViewer { Dock = DockStyle.Fill };
            var form = new Form { Text = "Report viewer - " + Path.GetFileName(file), Width = 900, Height = 500 };
            form.Controls.Add(viewer);
            var report = new FastReport.Report();
            report.Load(file);
            report.Prepare();
            report.Preview = viewer.PreviewControl;
            report.ShowPrepared();
            Application.Run(form);
            report.Dispose();
        }
    }
}
