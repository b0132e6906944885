/*
 * A Windows Forms window whose fields hold a close button, two update buttons, downloading,
 * progress and main panels, status labels and a log text box, along with a worker thread and the
 * most recent OperationEventArgs; the constructor only runs InitializeComponent.
 */
using System.ComponentModel;
using System.Net.Sockets;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.IO.Compression;



namespace App.Markers
{
    internal sealed partial class MainForm : Form
    {
        private Thread updateThread;
        /// <summary>
        /// Public, so code outside the form can read or replace the last OperationEventArgs
        /// directly.
        /// </summary>
        public OperationEventArgs LastArgs;

        private WriteCompleted web;
        private WriteCompleted webNew;

        private IContainer components = null;
        private Button btnClose;
        private Button btnUpdateAll;
        private Button btnUpdatePackage;
        private Panel pnlDownloading;
        private Panel pnlMain;
        private Label lblDownloading;
        private Label lblInternetStatus;
        private Label lblMessage;
        private Panel pnlProgress;
        private Label lblProgress;
        private Panel pnlProgressBar;
        private Label lblUpdated;
        private Label lblFile;
        private TextBox txtLog;

        public MainForm()
        {
            this.InitializeComponent();
        }

    }
}
