namespace EmbeddedResources
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed partial class MainForm
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.contentPanel = new Panel();
            this.headerPanel = new Panel();
            this.headerTitleLabel = new Label();
            this.headerMessageLabel = new Label();
            this.headerDetailsLabel = new Label();
            this.statusPanel = new Panel();
            this.statusLabel = new Label();
            this.detailsPanel = new Panel();
            this.detailsCaptionLabel = new Label();
            this.detailsHintLabel = new Label();
            this.detailsTextBox = new TextBox();
            this.primaryControl = new SettingsControl();
            this.secondaryControl = new SettingsControl();
            this.okButton = new Button();
            this.abortButton = new Button();
            this.cancelButton = new Button();
            base.SuspendLayout();
            this.headerTitleLabel.Name = "headerTitleLabel";
            this.headerTitleLabel.Location = new Point(12, 8);
            this.headerTitleLabel.Size = new Size(396, 20);
            this.headerMessageLabel.Name = "headerMessageLabel";
            this.headerMessageLabel.Location = new Point(12, 30);
            this.headerMessageLabel.Size = new Size(396, 36);
            this.headerDetailsLabel.Name = "headerDetailsLabel";
            this.headerDetailsLabel.Location = new Point(12, 68);
            this.headerDetailsLabel.Size = new Size(396, 20);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Location = new Point(0, 0);
            this.headerPanel.Size = new Size(420, 92);
            this.headerPanel.Controls.AddRange(new Control[] { this.headerTitleLabel, this.headerMessageLabel, this.headerDetailsLabel });
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Location = new Point(12, 4);
            this.statusLabel.Size = new Size(396, 20);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Location = new Point(0, 92);
            this.statusPanel.Size = new Size(420, 28);
            this.statusPanel.Controls.Add(this.statusLabel);
            this.detailsCaptionLabel.Name = "detailsCaptionLabel";
            this.detailsCaptionLabel.Location = new Point(12, 4);
            this.detailsCaptionLabel.Size = new Size(396, 20);
            this.detailsHintLabel.Name = "detailsHintLabel";
            this.detailsHintLabel.Location = new Point(12, 26);
            this.detailsHintLabel.Size = new Size(396, 20);
            this.detailsTextBox.Name = "detailsTextBox";
            this.detailsTextBox.Location = new Point(12, 48);
            this.detailsTextBox.Size = new Size(396, 80);
            this.detailsTextBox.Multiline = true;
            this.detailsTextBox.ReadOnly = true;
            this.detailsTextBox.ScrollBars = ScrollBars.Vertical;
            this.primaryControl.Name = "primaryControl";
            this.primaryControl.Location = new Point(12, 132);
            this.primaryControl.Size = new Size(194, 40);
            this.secondaryControl.Name = "secondaryControl";
            this.secondaryControl.Location = new Point(214, 132);
            this.secondaryControl.Size = new Size(194, 40);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Location = new Point(0, 120);
            this.detailsPanel.Size = new Size(420, 176);
            this.detailsPanel.Controls.AddRange(new Control[] { this.detailsCaptionLabel, this.detailsHintLabel, this.detailsTextBox, this.primaryControl, this.secondaryControl });
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Location = new Point(0, 0);
            this.contentPanel.Size = new Size(420, 296);
            this.contentPanel.Controls.AddRange(new Control[] { this.headerPanel, this.statusPanel, this.detailsPanel });
            this.okButton.Name = "okButton";
            this.okButton.Location = new Point(170, 304);
            this.okButton.DialogResult = DialogResult.OK;
            this.abortButton.Name = "abortButton";
            this.abortButton.Location = new Point(252, 304);
            this.abortButton.DialogResult = DialogResult.Abort;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Location = new Point(334, 304);
            this.cancelButton.DialogResult = DialogResult.Cancel;
            base.AcceptButton = this.okButton;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new Size(420, 338);
            base.Controls.AddRange(new Control[] { this.contentPanel, this.okButton, this.abortButton, this.cancelButton });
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
