namespace DraraLix.Resources
{
    sealed partial class AppContextMessageBox
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.labelHeader = new System.Windows.Forms.Label();
            this.panelHeaderBottom = new System.Windows.Forms.Panel();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelDetailHeader = new System.Windows.Forms.Label();
            this.labelDetail = new System.Windows.Forms.Label();
            this.textBoxDetail = new System.Windows.Forms.TextBox();
            this.panelButton = new System.Windows.Forms.Panel();
            this.labelTimer = new System.Windows.Forms.Label();
            this.buttonRetry = new System.Windows.Forms.Button();
            this.buttonYes = new System.Windows.Forms.Button();
            this.buttonNo = new System.Windows.Forms.Button();
            this.panelHeader.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.Window;
            this.panelHeader.Controls.Add(this.labelHeader);
            this.panelHeader.Controls.Add(this.panelHeaderBottom);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(480, 56);
            // 
            // labelHeader
            // 
            this.labelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
            this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelHeaderBottom
            // 
            this.panelHeaderBottom.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelHeaderBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHeaderBottom.Name = "panelHeaderBottom";
            this.panelHeaderBottom.Size = new System.Drawing.Size(480, 2);
            // 
            // panelMessage
            // 
            this.panelMessage.Controls.Add(this.textBoxDetail);
            this.panelMessage.Controls.Add(this.labelDetail);
            this.panelMessage.Controls.Add(this.labelDetailHeader);
            this.panelMessage.Controls.Add(this.labelMessage);
            this.panelMessage.Controls.Add(this.labelTitle);
            this.panelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Padding = new System.Windows.Forms.Padding(12, 8, 12, 8);
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(456, 20);
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(456, 48);
            // 
            // labelDetailHeader
            // 
            this.labelDetailHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDetailHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelDetailHeader.Name = "labelDetailHeader";
            this.labelDetailHeader.Size = new System.Drawing.Size(456, 20);
            // 
            // labelDetail
            // 
            this.labelDetail.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDetail.Name = "labelDetail";
            this.labelDetail.Size = new System.Drawing.Size(456, 20);
            // 
            // textBoxDetail
            // 
            this.textBoxDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDetail.Multiline = true;
            this.textBoxDetail.Name = "textBoxDetail";
            this.textBoxDetail.ReadOnly = true;
            this.textBoxDetail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.labelTimer);
            this.panelButton.Controls.Add(this.buttonRetry);
            this.panelButton.Controls.Add(this.buttonYes);
            this.panelButton.Controls.Add(this.buttonNo);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(480, 44);
            // 
            // labelTimer
            // 
            this.labelTimer.Location = new System.Drawing.Point(12, 14);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new System.Drawing.Size(170, 16);
            // 
            // buttonRetry
            // 
            this.buttonRetry.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.buttonRetry.Location = new System.Drawing.Point(231, 10);
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Size = new System.Drawing.Size(75, 24);
            this.buttonRetry.Text = "Retry";
            // 
            // buttonYes
            // 
            this.buttonYes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonYes.Location = new System.Drawing.Point(312, 10);
            this.buttonYes.Name = "buttonYes";
            this.buttonYes.Size = new System.Drawing.Size(75, 24);
            this.buttonYes.Text = "Yes";
            // 
            // buttonNo
            // 
            this.buttonNo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.buttonNo.Location = new System.Drawing.Point(393, 10);
            this.buttonNo.Name = "buttonNo";
            this.buttonNo.Size = new System.Drawing.Size(75, 24);
            this.buttonNo.Text = "No";
            // 
            // AppContextMessageBox
            // 
            this.ClientSize = new System.Drawing.Size(480, 320);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.panelButton);
            this.Controls.Add(this.panelHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppContextMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panelHeader.ResumeLayout(false);
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.panelButton.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
