/*
 * Main window of the program. The constructor runs InitializeComponent to build the declared
 * buttons, panels, labels and text box, and the form keeps a worker thread, a status object and
 * two MainFormItem entries as fields.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data.OleDb;

namespace Core
{
    internal sealed partial class MainForm : Form
    {
        private Thread workerThread;
        public StatusEventArgs Status;
        private MainFormItem firstItem;
        private MainFormItem secondItem;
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
