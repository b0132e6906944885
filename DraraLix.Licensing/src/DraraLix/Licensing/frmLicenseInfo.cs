namespace DraraLix.Licensing
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the licence's holder, serial and status, and starts the activation wizard.
    /// </summary>
    public class frmLicenseInfo : Form
    {
        private ProductLicense productLicense;
        private TextBox txtInfo;
        private Button btnActivate;
        private Button btnClose;

        /// <summary>
        /// At startup there is no owner window yet, so the dialog gets a taskbar entry of its own.
        /// </summary>
        public frmLicenseInfo(ProductLicense license, bool startup)
        {
            this.productLicense = license;
            // This has to run before ShowInfo, because txtInfo is created here.
            this.InitializeComponent();
            this.ShowInTaskbar = startup;
            this.ShowInfo();
        }

        private void ShowInfo()
        {
            // Refreshes the user data first, so the names read below match the licence as it
            // stands now.
            this.productLicense.UpdateUserDataProperties();
            this.txtInfo.Text = "Product: " + this.productLicense.ProductName + Environment.NewLine
                + "Customer: " + this.productLicense.CustomerName + Environment.NewLine
                + "User: " + this.productLicense.UserName + Environment.NewLine
                + "Serial: " + this.productLicense.Serial + Environment.NewLine
                + "Status: " + this.productLicense.GetStatusDescription(this.productLicense.License.Status) + Environment.NewLine
                + "This machine's code: " + this.productLicense.License.GetLocalMachineCodeAsString();
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            this.productLicense.ShowActivationWizard();
            // Rebuilds the text once the wizard returns, so a status changed by activation shows
            // at once.
            this.ShowInfo();
        }

        private void InitializeComponent()
        {
            this.txtInfo = new TextBox();
            this.btnActivate = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.txtInfo.Location = new Point(12, 12);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.Size = new Size(420, 150);
            this.btnActivate.Location = new Point(276, 172);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Text = "Activate...";
            this.btnActivate.Click += new EventHandler(this.btnActivate_Click);
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(357, 172);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            base.AcceptButton = this.btnClose;
            base.ClientSize = new Size(444, 207);
            base.Controls.AddRange(new Control[] { this.txtInfo, this.btnActivate, this.btnClose });
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.Name = "frmLicenseInfo";
            this.Text = "License";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// As above, with the application's description as the window's title.
        /// </summary>
        public frmLicenseInfo(ProductLicense license, string description, bool startup)
            : this(license, startup)
        {
            // Runs after the chained constructor, so it replaces the "License" title set in
            // InitializeComponent.
            this.Text = description;
        }
    }
}
