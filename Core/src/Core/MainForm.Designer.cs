using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DraraLix.Jobs.Classes;

namespace Core
{
    internal sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.textBox1 = new TextBox();
            base.SuspendLayout();
            Panel[] panels = { this.panel1, this.panel2, this.panel3, this.panel4 };
            Label[] labels = { this.label1, this.label2, this.label3, this.label4, this.label5, this.label6 };
            for (int n = 0; n < panels.Length; n++)
            {
                panels[n].Name = "panel" + (n + 1);
                panels[n].Location = new Point(0, n * 40);
                panels[n].Size = new Size(360, 40);
            }
            for (int n = 0; n < labels.Length; n++)
            {
                labels[n].Name = "label" + (n + 1);
                labels[n].Size = new Size(170, 30);
                labels[n].Location = new Point(n % 2 == 0 ? 10 : 180, 5);
            }
            this.panel1.Controls.AddRange(new Control[] { this.label1, this.label2 });
            this.panel2.Controls.AddRange(new Control[] { this.label3, this.textBox1 });
            this.panel3.Controls.AddRange(new Control[] { this.label4, this.label5 });
            this.panel4.Controls.Add(this.label6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Location = new Point(180, 5);
            this.textBox1.Size = new Size(170, 20);
            // The three jobs, each started with the day count typed into textBox1.
            this.button1.Name = "button1";
            this.button1.Text = "button1";
            this.button1.Location = new Point(10, 168);
            this.button1.Click += (sender, e) => this.StartJob(days => new MoveRecordedValuesToHistory().Start(days));
            this.button2.Name = "button2";
            this.button2.Text = "button2";
            this.button2.Location = new Point(130, 168);
            this.button2.Click += (sender, e) => this.StartJob(days => new DeleteRecordedValuesHistory().Start(days));
            this.button3.Name = "button3";
            this.button3.Text = "button3";
            this.button3.Location = new Point(250, 168);
            this.button3.Click += (sender, e) => this.StartJob(days => new DeleteOldLogging().Start(days));
            base.ClientSize = new Size(360, 200);
            base.Controls.AddRange(new Control[] { this.panel1, this.panel2, this.panel3, this.panel4, this.button1, this.button2, this.button3 });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.Name = "MainForm";
            base.Text = "Core";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs a job on the worker thread; Status follows it and label6 shows its result.
        /// </summary>
        private void StartJob(Func<int, bool> job)
        {
            int olderThanDays = int.Parse(this.textBox1.Text);
            this.Status = new StatusEventArgs();
            this.Status.IsRunning = true;
            this.workerThread = new Thread(() =>
            {
                string result;
                try
                {
                    result = job(olderThanDays).ToString();
                }
                catch (Exception e)
                {
                    this.Status.Failure = e;
                    result = e.Message;
                }
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    this.label6.Text = result;
                    this.Status.IsRunning = false;
                    this.Status.Finished = true;
                }));
            });
            this.workerThread.IsBackground = true;
            this.workerThread.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
