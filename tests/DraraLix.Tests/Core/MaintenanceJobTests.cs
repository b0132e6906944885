using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DraraLix.Tests.Core
{
    public class MaintenanceJobTests
    {
        [Fact]
        public void JobThatCannotConnectReportsFalseOnTheForm()
        {
            // The tests' config names no "Core" connection, so the job fails on its connection, as it does
            // where no database is set up; OleDb itself is not implemented under Mono.
            using (global::Core.MainForm form = new global::Core.MainForm())
            {
                form.Show();
                form.Controls.Find("textBox1", true).Single().Text = "30";
                ((Button)form.Controls.Find("button1", true).Single()).PerformClick();
                DateTime end = DateTime.Now.AddSeconds(10);
                while (!form.Status.IsFinished && DateTime.Now < end)
                {
                    Application.DoEvents();
                }
                Application.DoEvents();

                Assert.True(form.Status.IsFinished);
                Assert.Null(form.Status.Error);
                Assert.Equal("False", form.Controls.Find("label6", true).Single().Text);
            }
        }
    }
}
