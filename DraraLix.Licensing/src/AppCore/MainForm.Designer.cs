namespace AppCore
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal sealed partial class MainForm
    {
        private void bf()
        {
            this.components = new Container();
            this.btnCancel = new Button();
            this.btnNext = new Button();
            this.btnBack = new Button();
            this.pnlIntro = new Panel();
            this.lblIntroMessage = new Label();
            this.pnlSerial = new Panel();
            this.lblSerialNumber = new Label();
            this.lblSerialNumber2 = new Label();
            this.txtSerialNumber = new TextBox();
            this.pnlLookup = new Panel();
            this.lblLookupMessage = new Label();
            this.lblLookupMessage2 = new Label();
            this.pnlFinish = new Panel();
            this.lblFinishMessage = new Label();
            base.SuspendLayout();
            Panel[] panels = { this.pnlIntro, this.pnlSerial, this.pnlLookup, this.pnlFinish };
            foreach (Panel panel in panels)
            {
                panel.Location = new Point(0, 0);
                panel.Size = new Size(420, 220);
                panel.Visible = panel == this.pnlIntro;
            }
            this.pnlIntro.Name = "pnlIntro";
            this.pnlSerial.Name = "pnlSerial";
            this.pnlLookup.Name = "pnlLookup";
            this.pnlFinish.Name = "pnlFinish";
            this.lblIntroMessage.Name = "lblIntroMessage";
            this.lblIntroMessage.Location = new Point(12, 12);
            this.lblIntroMessage.Size = new Size(396, 190);
            this.pnlIntro.Controls.Add(this.lblIntroMessage);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Location = new Point(12, 12);
            this.lblSerialNumber.Size = new Size(396, 40);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Location = new Point(12, 60);
            this.txtSerialNumber.Size = new Size(396, 20);
            this.lblSerialNumber2.Name = "lblSerialNumber2";
            this.lblSerialNumber2.Location = new Point(12, 90);
            this.lblSerialNumber2.Size = new Size(396, 40);
            this.pnlSerial.Controls.AddRange(new Control[] { this.lblSerialNumber, this.txtSerialNumber, this.lblSerialNumber2 });
            this.lblLookupMessage.Name = "lblLookupMessage";
            this.lblLookupMessage.Location = new Point(12, 12);
            this.lblLookupMessage.Size = new Size(396, 40);
            this.lblLookupMessage2.Name = "lblLookupMessage2";
            this.lblLookupMessage2.Location = new Point(12, 60);
            this.lblLookupMessage2.Size = new Size(396, 40);
            this.pnlLookup.Controls.AddRange(new Control[] { this.lblLookupMessage, this.lblLookupMessage2 });
            this.lblFinishMessage.Name = "lblFinishMessage";
            this.lblFinishMessage.Location = new Point(12, 12);
            this.lblFinishMessage.Size = new Size(396, 190);
            this.pnlFinish.Controls.Add(this.lblFinishMessage);
            this.btnBack.Name = "btnBack";
            this.btnBack.Location = new Point(166, 228);
            this.btnNext.Name = "btnNext";
            this.btnNext.Location = new Point(250, 228);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Location = new Point(334, 228);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            base.AcceptButton = this.btnNext;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(420, 262);
            base.Controls.AddRange(new Control[] { this.pnlIntro, this.pnlSerial, this.pnlLookup, this.pnlFinish, this.btnBack, this.btnNext, this.btnCancel });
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
