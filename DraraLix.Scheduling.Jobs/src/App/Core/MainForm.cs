/*
 * Windows Forms window that declares its controls, two panel models, a closing thread and a public
 * status holder as fields. The constructor's only step is the InitializeComponent call.
 */
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace App.Core
{
    internal sealed partial class MainForm : Form
    {
        #region Fields

        private Thread _closingThread;
        /// <summary>
        /// A public field rather than a property, so any code holding the form can read or replace
        /// the status object directly.
        /// </summary>
        public StatusEventArgs StatusArgs;
        private PanelModel _panelModel;
        private PanelModel _detailPanelModel;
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
        #endregion

        #region Constructors

        public MainForm()
        {
            InitializeComponent();
        }
        #endregion
    }
}
