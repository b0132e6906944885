/*
 * Windows Forms form that declares a worker thread, the last operation result, two operation
 * handlers and its controls.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace App.Core
{
	internal sealed partial class MainForm : Form
	{
		private Thread workerThread;
		public OperationEventArgs LastResult;
		private OperationEventHandler firstHandler;
		private OperationEventHandler secondHandler;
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
			// Control fields are null until assigned, so none should be touched before
			// InitializeComponent returns.
			this.InitializeComponent();
		}
	}
}
