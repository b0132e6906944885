/*
 * A Windows Forms dialog that keeps fields for a header with three labels, a status label, a
 * details area with a caption, a hint and a text box, three buttons and two hosted SettingsControl
 * instances. The constructor only calls InitializeComponent, and until that runs every control
 * field is null. The form also keeps a worker thread reference and a public currentOperation field
 * typed as OperationEventArgs. Through that field a caption, a message text and details can be
 * attached to the form.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;


namespace EmbeddedResources
{ // Namespace -----------


internal sealed partial class MainForm : Form
{ // Class  ---------------
   
   
   // ***********************************************************************
   // Thread: Object Reference
   // ***********************************************************************
   private Thread workerThread;
   
   // ***********************************************************************
   // Current Operation: Event Arguments
   // ***********************************************************************
   public OperationEventArgs currentOperation;
   
   // ***********************************************************************
   // Hosted Controls
   // ***********************************************************************
   private SettingsControl primaryControl;
   
   private SettingsControl secondaryControl;
   
   // ***********************************************************************
   // Component Instance Fields
   // ***********************************************************************
   // Components, Buttons
   private System.ComponentModel.IContainer components = null;
   private System.Windows.Forms.Button okButton;
   private System.Windows.Forms.Button abortButton;
   private System.Windows.Forms.Button cancelButton;
   
   // Panel(s)
   private System.Windows.Forms.Panel contentPanel;
   
   // Panel 01
   private System.Windows.Forms.Panel headerPanel;
   private System.Windows.Forms.Label headerTitleLabel;
   private System.Windows.Forms.Label headerMessageLabel;
   private System.Windows.Forms.Label headerDetailsLabel;
   
   // Panel 02
   private System.Windows.Forms.Panel statusPanel;
   private System.Windows.Forms.Label statusLabel;
   
   // Panel 03
   private System.Windows.Forms.Panel detailsPanel;
   private System.Windows.Forms.Label detailsCaptionLabel;
   private System.Windows.Forms.Label detailsHintLabel;
   private System.Windows.Forms.TextBox detailsTextBox;
   
   /// <summary>
   /// Constructor
   /// </summary>
   public MainForm()
   { // Constructor -------
   // Must stay the first statement, because code that touched the control fields before this call
   // would find them null.
   InitializeComponent();
   } // -----------------
}// -------------------End Class

} // --------------End Namespace
