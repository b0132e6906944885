/*
 * Runs a three-step activation wizard over a ProductLicense. The start step warns and blocks Next
 * when the license service is unavailable. On the input step, the typed serial is copied into the
 * license when the box loses focus, and pressing Next validates it online and sets the button
 * states from the result. Finish reads the license status: on OK it closes with DialogResult.OK,
 * and on failure it lists per-status exception details and removes the license. IsSuccesfull
 * exposes the outcome to the caller once the dialog closes.
 */
namespace DraraLix.Licensing
{
    using AppCore;
    using Kennit.WizardBase;
    using LogicNP.CryptoLicensing;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class frmActivationWizard : Form
    {
        /// <summary>
        /// The license being activated, supplied by the caller and shared by the serial-entry,
        /// validation and finish handlers.
        /// </summary>
        private ProductLicense productLicense;
        private IContainer components = null;
        private WizardControl wcMain;
        private StartStep stpStart;
        private TextBox txtWelcomeMessage;
        private IntermediateStep stpInput;
        private FinishStep stpFinal;
        private Label lblSerialNumber;
        private TextBox txtSerialNumber;
        private TextBox txtStatus;
        private Label lblMessage;
        private bool isSuccessful = false;

        /// <summary>
        /// Activation for user
        /// </summary>
        /// <param name="license"></param>
        public frmActivationWizard(ProductLicense license)
        {
            this.productLicense = license;
            this.InitializeComponent();
            // This runs after InitializeComponent because it writes to txtWelcomeMessage and
            // wcMain, which are null until then.
            this.CheckLicenseService();
        }

        private void wcMain_BackButtonClick(WizardControl sender, WizardClickEventArgs e)
        {
            // Index 2 is the final step, since steps are added in the order start, input, final.
            // Going back from it re-enables Next, which a failed finish disables.
            if (sender.CurrentStepIndex == 2)
            {
                this.wcMain.NextButtonEnabled = true;
            }
        }

        private void wcMain_NextButtonClick(WizardControl sender, WizardNextButtonClickEventArgs e)
        {
            this.Cursor = Cursors.AppStarting;
            // Only the input step, index 1, triggers online validation. Success locks Back and
            // enables Next. Failure re-enables Back and disables Next, so the user must go back
            // and change the serial.
            if (sender.CurrentStepIndex == 1)
            {
                if (this.ValidateSerial())
                {
                    this.wcMain.BackButtonEnabled = false;
                    this.wcMain.NextButtonEnabled = true;
                }
                else
                {
                    this.wcMain.BackButtonEnabled = true;
                    this.wcMain.NextButtonEnabled = false;
                }
            }
            this.Cursor = Cursors.Default;
        }

        [Localizable(false)]
        private void wcMain_FinishButtonClick(object sender, EventArgs e)
        {
            LogicNP.CryptoLicensing.LicenseStatus status;
            try
            {
                this.Cursor = Cursors.AppStarting;
                this.wcMain.BackButtonEnabled = false;
                this.wcMain.NextButtonEnabled = false;
                this.wcMain.CancelButtonEnabled = false;
                status = this.productLicense.License.Status;
                // Both OK and FullVersionOK count as activated; any other status takes the failure
                // path.
                if ((status == LogicNP.CryptoLicensing.LicenseStatus.OK) || (status == LogicNP.CryptoLicensing.LicenseStatus.FullVersionOK))
                {
                    this.txtStatus.AppendText(@"Your product has been activated. Thank you for registering!" + Environment.NewLine);
                    // Holds the UI thread for three seconds after appending the success message,
                    // before the dialog result is set and the form closes.
                    System.Threading.Thread.Sleep(3000);
                    this.DialogResult = DialogResult.OK;
                     this.IsSuccesfull = true;
                    base.Close();
                }
                else
                {
                    this.txtStatus.AppendText("There was a problem activating your product. Error: " + this.productLicense.GetStatusDescription(status));
                    this.txtStatus.AppendText(Environment.NewLine + Environment.NewLine + "Error Details:" + Environment.NewLine);
                    this.txtStatus.AppendText(this.GetStatusExceptionDetails(this.productLicense.License));
                    this.wcMain.BackButtonEnabled = true;
                    this.wcMain.NextButtonEnabled = false;
                    this.wcMain.CancelButtonEnabled = true;
                    // Removes the failed license data, leaving Back enabled so the user can return
                    // and retry.
                    bool flag = this.productLicense.License.Remove();
                    this.IsSuccesfull = false;
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void wcMain_CancelButtonClick(object sender, EventArgs e)
    {
        this.Close();
    }

    [Localizable(false)]
        private bool ValidateSerial()
        {
            try
            {
                string str;
                // The typed serial reaches productLicense.Serial only through
                // txtSerialNumber_Leave. The out message is shown on both outcomes.
                if (this.productLicense.ValidateSerialOnline("", out str))
                {
                    this.txtStatus.Text = str + StringLookup.ic(194);
                    return true;
                }
                this.txtStatus.Text = str + StringLookup.ic(194);
                return false;
            }
            catch (Exception exception)
            {
                this.txtStatus.Text = exception.Message;
                return false;
            }
        }

        private void CheckLicenseService()
        {
            if (!this.productLicense.IsLicenseServiceAvailable())
            {
                this.txtWelcomeMessage.Text = "The license service must be installed for online activation to succeed. Administrative privileges are required to perform the required operations. Please make sure you are logged on using administrator." + Environment.NewLine + Environment.NewLine + "This machine's code: " + this.productLicense.License.GetLocalMachineCodeAsString();
                this.txtWelcomeMessage.ForeColor = Color.Red;
                // With Next disabled, the wizard cannot leave the start step, and the message
                // includes the local machine code.
                this.wcMain.NextButtonEnabled = false;
            }
        }

        [Localizable(false)]
        private string GetStatusExceptionDetails(CryptoLicense license)
        {
            // Walks every LicenseStatus value and collects the exception the license records for
            // each one, skipping statuses with none. Entries are separated by a blank line, so two
            // failing statuses A and B give "A:\n\tmsgA\n\nB:\n\tmsgB".
            LogicNP.CryptoLicensing.LicenseStatus[] cryptoLicenseStatuses = (LogicNP.CryptoLicensing.LicenseStatus[])Enum.GetValues(typeof(LogicNP.CryptoLicensing.LicenseStatus));
            StringBuilder builder = new StringBuilder();
            foreach (LogicNP.CryptoLicensing.LicenseStatus status in cryptoLicenseStatuses)
            {
                LogicNP.CryptoLicensing.LicenseStatus licenseStatus = status;
                Exception exception = license.GetStatusException(licenseStatus);
                if (exception != null)
                {
                    if (builder.Length > 0)
                    {
                        builder.Append(Environment.NewLine + Environment.NewLine);
                    }
                    builder.Append(licenseStatus);
                    builder.Append(": " + Environment.NewLine + "\t");
                    builder.Append(exception.Message);
                }
            }
            // Applies one text substitution between two StringLookup strings to the whole result.
            return builder.ToString().Replace(StringLookup.ic(945), StringLookup.ic(976));
        }

        private void txtSerialNumber_Leave(object sender, EventArgs e)
        {
            // Copies the serial only when focus leaves the box, not on each keystroke.
            this.productLicense.Serial = this.txtSerialNumber.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the steps in the order start, input, final, so their WizardSteps indexes 0, 1
        /// and 2 are the values the Back and Next handlers test. Layout stays suspended while the
        /// controls are configured and resumes at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(frmActivationWizard));
            this.wcMain = new WizardControl();
            this.stpStart = new StartStep();
            this.txtWelcomeMessage = new TextBox();
            this.stpInput = new IntermediateStep();
            this.lblSerialNumber = new Label();
            this.txtSerialNumber = new TextBox();
            this.stpFinal = new FinishStep();
            this.lblMessage = new Label();
            this.txtStatus = new TextBox();
            this.stpStart.SuspendLayout();
            this.stpInput.SuspendLayout();
            this.stpFinal.SuspendLayout();
            base.SuspendLayout();
            this.wcMain.BackButtonEnabled = false;
            this.wcMain.BackButtonVisible = true;
            this.wcMain.CancelButtonEnabled = true;
            this.wcMain.CancelButtonVisible = true;
            this.wcMain.Dock = DockStyle.Fill;
            this.wcMain.HelpButtonEnabled = true;
            this.wcMain.HelpButtonVisible = true;
            this.wcMain.Location = new Point(0, 0);
            this.wcMain.Name = "wcMain";
            this.wcMain.NextButtonEnabled = true;
            this.wcMain.NextButtonVisible = true;
            this.wcMain.Size = new Size(0x205, 0x16a);
            this.wcMain.Tag = "Common.DialogBorder";
            int index = this.wcMain.WizardSteps.Add(this.stpStart);
            int num2 = this.wcMain.WizardSteps.Add(this.stpInput);
            int num3 = this.wcMain.WizardSteps.Add(this.stpFinal);
            this.wcMain.BackButtonClick += new WizardClickEventHandler(this.wcMain_BackButtonClick);
            this.wcMain.CancelButtonClick+=new System.EventHandler(this.wcMain_CancelButtonClick);
            this.wcMain.FinishButtonClick+=new System.EventHandler(this.wcMain_FinishButtonClick);this.wcMain.NextButtonClick+=new WizardNextButtonClickEventHandler(this.wcMain_NextButtonClick);this.stpStart.BindingImage=(Image)manager.GetObject("StartStep.BindingImage");this.stpStart.Controls.Add(this.txtWelcomeMessage);this.stpStart.Icon=(Image)manager.GetObject("StartStep.Icon");this.stpStart.Name="stpStart";this.stpStart.Subtitle="Welcome to the Product Activation Wizard";this.stpStart.SubtitleFont=new System.Drawing.Font("Tahoma", 8.25f);this.stpStart.Title="This wizard will guide you through the process of activating your product.";this.stpStart.TitleFont=new System.Drawing.Font(StringLookup.ic(1347), 12f, System.Drawing.FontStyle.Bold);this.txtWelcomeMessage.Anchor=AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;this.txtWelcomeMessage.BorderStyle=BorderStyle.None;this.txtWelcomeMessage.Location=new Point(0xb0, 0x3a);this.txtWelcomeMessage.Multiline=true;this.txtWelcomeMessage.Name="txtWelcomeMessage";this.txtWelcomeMessage.Size=new Size(0x34e, 0x23c);this.txtWelcomeMessage.TabIndex=5;this.txtWelcomeMessage.Text=manager.GetString("txtWelcomeMessage.Text");this.stpInput.BindingImage=(Image)manager.GetObject("IntermediateStep.BindingImage");this.stpInput.Controls.Add(this.lblSerialNumber);this.stpInput.Controls.Add(this.txtSerialNumber);this.stpInput.Name="stpInput";this.stpInput.Subtitle="Enter your serial number below";this.stpInput.SubtitleFont=new System.Drawing.Font("Tahoma", 8.25f);this.stpInput.Title=StringLookup.ic(1595);this.stpInput.TitleFont=new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Bold);this.lblSerialNumber.AutoSize=true;this.lblSerialNumber.Location=new Point(12, 0x65);this.lblSerialNumber.Name="lblSerialNumber";this.lblSerialNumber.Size=new Size(0x4e, 13);this.lblSerialNumber.TabIndex=6;this.lblSerialNumber.Text=StringLookup.ic(1595);this.txtSerialNumber.Location=new Point(0x67, 0x62);this.txtSerialNumber.Multiline=true;this.txtSerialNumber.Name="txtSerialNumber";this.txtSerialNumber.Size=new Size(0x192, 0x80);this.txtSerialNumber.TabIndex=0;this.txtSerialNumber.Leave+=new System.EventHandler(this.txtSerialNumber_Leave);this.stpFinal.BackgroundImage=(Image)manager.GetObject("FinishStep.BackgroundImage");this.stpFinal.Controls.Add(this.lblMessage);this.stpFinal.Controls.Add(this.txtStatus);this.stpFinal.Name="stpFinal";this.lblMessage.AutoSize=true;this.lblMessage.Location=new Point(13, 92);this.lblMessage.Name="lblMessage";this.lblMessage.Size=new Size(0x25, 13);this.lblMessage.TabIndex=7;this.lblMessage.Text="Status:";this.txtStatus.BackColor=SystemColors.Window;this.txtStatus.Location=new Point(12, 0x70);this.txtStatus.Multiline=true;this.txtStatus.Name="txtStatus";this.txtStatus.ReadOnly=true;this.txtStatus.Size=new Size(0x1ed, 0xc2);this.txtStatus.TabIndex=6;base.AutoScaleDimensions=new SizeF(6f, 13f);base.AutoScaleMode=AutoScaleMode.Font;base.ClientSize=new Size(0x205, 0x16a);base.Controls.Add(this.wcMain);base.FormBorderStyle=FormBorderStyle.FixedDialog;base.MaximizeBox=false;base.MinimizeBox=false;this.Name="frmActivationWizard";this.stpStart.ResumeLayout(false);this.stpStart.PerformLayout();this.stpInput.ResumeLayout(false);this.stpInput.PerformLayout();this.stpFinal.ResumeLayout(false);this.stpFinal.PerformLayout();base.ResumeLayout(false);
        }
      /// <summary>
      /// Set true only on a successful finish and false on a failed one. It stays false if the user
      /// cancels.
      /// </summary>
      public bool IsSuccesfull
        {
            get
            {
                return this.isSuccessful;
            }
            private set
            {
                this.isSuccessful = value;
            }
        }
    }
}
