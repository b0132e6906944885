/*
 * Windows Forms window whose constructor builds its controls through InitializeComponent. Besides
 * the buttons, panels, labels and text box, it holds a worker thread reference, a public Result of
 * type OperationEventArgs and two NotifyHandler fields.
 */
namespace Singletons
{
    internal sealed partial class MainForm : System.Windows.Forms.Form
    {
        private System.Threading.Thread workerThread;
        public OperationEventArgs Result;
        private NotifyHandler primaryNotifyHandler;
        private NotifyHandler secondaryNotifyHandler;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// The control fields have no initializers, so they stay null until InitializeComponent
        /// assigns them; code that touches a control must run after this call.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }
    }
}
