/*
 * A Windows Forms window that keeps a worker thread, a public status record and two result
 * handlers alongside its panels, labels, buttons and text box.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
namespace Support;

internal sealed partial class MainForm : Form
{
    private Thread workerThread;

    /// <summary>
    /// A public field rather than a property, so other code can read or replace it directly.
    /// </summary>
    public StatusEventArgs Status;

    private ResultEventHandler firstHandler;

    private ResultEventHandler secondHandler;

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
        // This must run before any control field is touched, because it is what assigns them.
        InitializeComponent();
    }
}
