/*
 * Windows Forms shell window that holds a thread field, a public license-check state object, two
 * operation-result handlers and the panels, labels, buttons and text box of its layout; the
 * constructor only calls InitializeComponent.
 */
using System.Threading;
using System.Windows.Forms;

namespace App
{
    internal sealed partial class ShellForm : Form
    {
        private Thread refreshTimer;
        /// <summary>
        /// Public and assignable, so other code can hand this form the LicenseCheckEventArgs it
        /// works from.
        /// </summary>
        public LicenseCheckEventArgs State;
        private OperationResultEventHandler errorHandler1;
        private OperationResultEventHandler errorHandler2;
        private Button selectNextButton;
        private Button applyButton;
        private Button exitButton;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Label labelTimeInMilliseconds;
        private Label labelStartFrom;

        private Label Label1;
        private Label newValuePreSource;
        private Panel panel3;
        private Label oldValueLabel;
        private Panel panel4;
        private Label newValueLabel;
        private TextBox dataPointValueTextBox;
        public ShellForm()
        {
            InitializeComponent();
        }
    }
}
