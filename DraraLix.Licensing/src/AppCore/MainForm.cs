/*
 * A Windows Forms form laid out as panels for intro, lookup, serial-number entry and finish
 * stages, with Back, Next and Cancel buttons. Its constructor calls bf to do all setup. The form
 * also holds a worker thread, a public ErrorEventArgs field and two o fields.
 */
namespace AppCore
{
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    internal sealed partial class MainForm : Form
    {
        private Thread workerThread;
        public ErrorEventArgs options;
        private o statusLicense;
        private o activationLicense;
        private IContainer components;
        private Button btnCancel;
        private Button btnNext;
        private Button btnBack;
        private Panel pnlSerial;
        private Panel pnlFinish;
        private Label lblSerialNumber2;
        private Label lblFinishMessage;
        private Label lblSerialNumber;
        private Panel pnlIntro;
        private Label lblIntroMessage;
        private Panel pnlLookup;
        private Label lblLookupMessage;
        private Label lblLookupMessage2;
        private TextBox txtSerialNumber;
        public MainForm()
        {
            this.bf();
        }
    }
}
