namespace App.Singletons {

	internal sealed partial class ConnectionForm {

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.yesButton = new System.Windows.Forms.Button();
			this.noButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.dataHeaderPanel = new System.Windows.Forms.Panel();
			this.locationHeaderPanel = new System.Windows.Forms.Panel();
			this.locationLabel = new System.Windows.Forms.Label();
			this.operatorLabel = new System.Windows.Forms.Label();
			this.categoryLabel = new System.Windows.Forms.Label();
			this.itemHeaderPanel = new System.Windows.Forms.Panel();
			this.locationTitleLabel = new System.Windows.Forms.Label();
			this.offlineScriptPanel = new System.Windows.Forms.Panel();
			this.meterDeviceTypeLabel = new System.Windows.Forms.Label();
			this.meterDeviceCodeLabel = new System.Windows.Forms.Label();
			this.offlineScriptTextBox = new System.Windows.Forms.TextBox();
			this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.locationHeaderPanel.Controls.Add(this.locationTitleLabel);
			this.locationHeaderPanel.Controls.Add(this.locationLabel);
			this.dataHeaderPanel.Controls.Add(this.operatorLabel);
			this.dataHeaderPanel.Controls.Add(this.categoryLabel);
			this.itemHeaderPanel.Controls.Add(this.meterDeviceTypeLabel);
			this.itemHeaderPanel.Controls.Add(this.meterDeviceCodeLabel);
			this.offlineScriptTextBox.Multiline = true;
			this.offlineScriptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.offlineScriptPanel.Controls.Add(this.offlineScriptTextBox);
			this.Controls.Add(this.offlineScriptPanel);
			this.Controls.Add(this.itemHeaderPanel);
			this.Controls.Add(this.dataHeaderPanel);
			this.Controls.Add(this.locationHeaderPanel);
			this.Controls.Add(this.yesButton);
			this.Controls.Add(this.noButton);
			this.Controls.Add(this.cancelButton);
			this.AcceptButton = this.yesButton;
			this.CancelButton = this.cancelButton;
		}
	}
}
