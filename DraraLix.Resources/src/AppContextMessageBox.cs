/*
 * A Windows Forms message box form. It holds the header, title, message, timer and detail labels,
 * a detail text box, and Yes, No and Retry buttons. It also keeps a thread, two MessageBoxAction
 * values and a public MessageBoxEventArgs. The constructor's only step is InitializeComponent.
 */
using System.Windows.Forms;


using System.Threading;
using DraraLix.Resources.Classes;

namespace DraraLix.Resources
{
    sealed partial class AppContextMessageBox : Form
    {
        private Thread messageThread;
        /// <summary>
        /// Public field. The Retry and Cancel properties on the args are settable. ShowDetail and
        /// ShowTimer on the args read static fields, so a change made through this form's args
        /// reaches every instance.
        /// </summary>
        public MessageBoxEventArgs Args;
        private MessageBoxAction firstAction;
        private MessageBoxAction secondAction;
        private System.Windows.Forms.Button buttonNo;
        private System.Windows.Forms.Button buttonYes;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonRetry;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelTimer;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelHeader;
        private System.Windows.Forms.Panel panelHeaderBottom;
        private System.Windows.Forms.Label labelDetail;
        private System.Windows.Forms.Label labelDetailHeader;
        private System.Windows.Forms.TextBox textBoxDetail;

        public AppContextMessageBox()
        {
            this.InitializeComponent();
        }
    }
}
