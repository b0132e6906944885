namespace DraraLix.Reports.Forms
{
    partial class ucReportViewer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            FastReport.Design.DesignerSettings designerSettings1 = new FastReport.Design.DesignerSettings();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucReportViewer));
            FastReport.Design.DesignerRestrictions designerRestrictions1 = new FastReport.Design.DesignerRestrictions();
            FastReport.Export.Email.EmailSettings emailSettings1 = new FastReport.Export.Email.EmailSettings();
            FastReport.PreviewSettings previewSettings1 = new FastReport.PreviewSettings();
            FastReport.ReportSettings reportSettings1 = new FastReport.ReportSettings();
            this.pcMain = new FastReport.Preview.PreviewControl();
            this.evMain = new FastReport.EnvironmentSettings();
            this.SuspendLayout();
            // 
            // pcMain
            // 
            this.pcMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pcMain.Buttons = ((FastReport.PreviewButtons)(((((((FastReport.PreviewButtons.Print | FastReport.PreviewButtons.Save) 
            | FastReport.PreviewButtons.Email) 
            | FastReport.PreviewButtons.Find) 
            | FastReport.PreviewButtons.Zoom) 
            | FastReport.PreviewButtons.PageSetup) 
            | (FastReport.PreviewButtons.Watermark | FastReport.PreviewButtons.Navigator))));
            this.pcMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.pcMain.Location = new System.Drawing.Point(0, 0);
            this.pcMain.Name = "pcMain";
            this.pcMain.PageOffset = new System.Drawing.Point(10, 10);
            this.pcMain.Size = new System.Drawing.Size(891, 468);
            this.pcMain.TabIndex = 0;
            this.pcMain.UIStyle = FastReport.Utils.UIStyle.Office2007Silver;
            // 
            // evMain
            // 
            designerSettings1.ApplicationConnection = null;
            designerSettings1.DefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            designerSettings1.Icon = ((System.Drawing.Icon)(resources.GetObject("evMain.DesignerSettings.Icon")));
            designerSettings1.Restrictions = designerRestrictions1;
            designerSettings1.Text = "";
            this.evMain.DesignerSettings = designerSettings1;
            emailSettings1.Address = "";
            emailSettings1.Host = "";
            emailSettings1.MessageTemplate = "";
            emailSettings1.Name = "";
            emailSettings1.Password = "";
            emailSettings1.UserName = "";
            this.evMain.EmailSettings = emailSettings1;
            previewSettings1.Icon = ((System.Drawing.Icon)(resources.GetObject("evMain.PreviewSettings.Icon")));
            previewSettings1.Text = "";
            this.evMain.PreviewSettings = previewSettings1;
            reportSettings1.ShowPerformance = true;
            reportSettings1.ShowProgress = false;
            this.evMain.ReportSettings = reportSettings1;
            this.evMain.UIStyle = FastReport.Utils.UIStyle.Office2003;
            // 
            // ucReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pcMain);
            this.Name = "ucReportViewer";
            this.Size = new System.Drawing.Size(891, 468);
            this.ResumeLayout(false);

        }

        #endregion
        private FastReport.Preview.PreviewControl pcMain;
        private FastReport.EnvironmentSettings evMain;
    }
}
