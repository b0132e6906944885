namespace App.Markers
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pnlMain = new Panel();
            this.lblMessage = new Label();
            this.lblInternetStatus = new Label();
            this.lblUpdated = new Label();
            this.pnlDownloading = new Panel();
            this.lblDownloading = new Label();
            this.lblFile = new Label();
            this.pnlProgress = new Panel();
            this.lblProgress = new Label();
            this.pnlProgressBar = new Panel();
            this.txtLog = new TextBox();
            this.btnUpdatePackage = new Button();
            this.btnUpdateAll = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(396, 40);
            this.lblInternetStatus.Name = "lblInternetStatus";
            this.lblInternetStatus.Location = new Point(12, 56);
            this.lblInternetStatus.Size = new Size(396, 20);
            this.lblUpdated.Name = "lblUpdated";
            this.lblUpdated.Location = new Point(12, 80);
            this.lblUpdated.Size = new Size(396, 20);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Size = new Size(420, 110);
            this.pnlMain.Controls.AddRange(new Control[] { this.lblMessage, this.lblInternetStatus, this.lblUpdated });
            this.lblDownloading.Name = "lblDownloading";
            this.lblDownloading.Location = new Point(12, 4);
            this.lblDownloading.Size = new Size(396, 20);
            this.lblFile.Name = "lblFile";
            this.lblFile.Location = new Point(12, 28);
            this.lblFile.Size = new Size(396, 20);
            this.pnlProgressBar.Name = "pnlProgressBar";
            this.pnlProgressBar.Location = new Point(0, 0);
            this.pnlProgressBar.Size = new Size(0, 16);
            this.pnlProgressBar.BackColor = SystemColors.Highlight;
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Location = new Point(12, 52);
            this.pnlProgress.Size = new Size(340, 16);
            this.pnlProgress.Controls.Add(this.pnlProgressBar);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Location = new Point(358, 52);
            this.lblProgress.Size = new Size(50, 16);
            this.pnlDownloading.Name = "pnlDownloading";
            this.pnlDownloading.Location = new Point(0, 110);
            this.pnlDownloading.Size = new Size(420, 76);
            this.pnlDownloading.Visible = false;
            this.pnlDownloading.Controls.AddRange(new Control[] { this.lblDownloading, this.lblFile, this.pnlProgress, this.lblProgress });
            this.txtLog.Name = "txtLog";
            this.txtLog.Location = new Point(12, 190);
            this.txtLog.Size = new Size(396, 80);
            this.txtLog.Multiline = true;
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Vertical;
            this.btnUpdatePackage.Name = "btnUpdatePackage";
            this.btnUpdatePackage.Location = new Point(12, 280);
            this.btnUpdatePackage.Size = new Size(120, 23);
            this.btnUpdateAll.Name = "btnUpdateAll";
            this.btnUpdateAll.Location = new Point(138, 280);
            this.btnUpdateAll.Size = new Size(120, 23);
            this.btnClose.Name = "btnClose";
            this.btnClose.Location = new Point(334, 280);
            this.btnClose.DialogResult = DialogResult.Cancel;
            base.CancelButton = this.btnClose;
            base.ClientSize = new Size(420, 315);
            base.Controls.AddRange(new Control[] { this.pnlMain, this.pnlDownloading, this.txtLog, this.btnUpdatePackage, this.btnUpdateAll, this.btnClose });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MainForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            base.ResumeLayout(false);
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
