/*
 * Windows Forms form whose constructor only builds its controls through InitializeComponent; its
 * fields hold a worker thread, a public current status, two state handlers and the buttons,
 * panels, labels and text box.
 */
namespace Support
{
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;

    internal sealed partial class MainForm : Form
    {
        private Thread workerThread;
        /// <summary>
        /// A public field, so any code holding the form can read or replace the status.
        /// </summary>
        public StatusEventArgs CurrentStatus;
        private StateEventHandler firstStateHandler;
        private StateEventHandler secondStateHandler;
        private IContainer components;
        private Button button1;
        private Button button2;
        private Button button3;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private Label label2;
        private Label label3;
        private Panel panel3;
        private Label label4;
        private Panel panel4;
        private Label label5;
        private Label label6;
        private TextBox textBox1;

        public MainForm()
        {
            this.InitializeComponent();
        }
    }
}
