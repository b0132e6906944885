/*
 * Holds a Windows Forms dialog's state and controls, an attribute type that takes a string, and a
 * table of strings resolved through ResourceStrings.bem. The form keeps a worker thread, the last
 * OperationResultEventArgs and two OptionEventHandler slots beside its buttons, labels, panels and
 * text box, and its constructor only runs InitializeComponent. StringTable fills each of its
 * fourteen static fields from one numbered call when the class is first initialized.
 */
namespace App.Singletons {
	
	internal sealed partial class ConnectionForm : System.Windows.Forms.Form {
		private System.Threading.Thread workerThread;
		
		/// <summary>
		/// The form's only public field. It holds an OperationResultEventArgs, whose Succeeded,
		/// ShouldRetry and Cancelled flags describe how an operation ended.
		/// </summary>
		public OperationResultEventArgs lastResult;
		
		private OptionEventHandler optionHandler;
		
		private OptionEventHandler secondaryOptionHandler;
		
		private System.ComponentModel.IContainer components;
		
		private System.Windows.Forms.Button yesButton;
		
		private System.Windows.Forms.Button noButton;
		
		private System.Windows.Forms.Button cancelButton;
		
		private System.Windows.Forms.Panel dataHeaderPanel;
		
		private System.Windows.Forms.Panel locationHeaderPanel;
		
		private System.Windows.Forms.Label locationLabel;
		
		private System.Windows.Forms.Label operatorLabel;
		
		private System.Windows.Forms.Label categoryLabel;
		
		private System.Windows.Forms.Panel itemHeaderPanel;
		
		private System.Windows.Forms.Label locationTitleLabel;
		
		private System.Windows.Forms.Panel offlineScriptPanel;
		
		private System.Windows.Forms.Label meterDeviceTypeLabel;
		
		private System.Windows.Forms.Label meterDeviceCodeLabel;
		
		private System.Windows.Forms.TextBox offlineScriptTextBox;
		
		public ConnectionForm() {
			InitializeComponent();
		}
	}
	
	internal class AssemblyInfoAttribute : System.Attribute {
		
		/// <summary>
		/// The argument is not stored, so the attribute carries nothing beyond its presence.
		/// </summary>
		public AssemblyInfoAttribute(System.String str) {
		}
	}
	internal sealed class StringTable {
		public StringTable() {
		}
		/// <summary>
		/// Static initializers run in declaration order, so the fourteen bem calls run one after
		/// another on first use of StringTable. The numbers are passed unchanged, and a call that
		/// throws surfaces as a TypeInitializationException.
		/// </summary>
		internal static string ResourceKeyOne = ResourceStrings.bem(33561);
		
		internal static string ResourceKeyTwo = ResourceStrings.bem(33693);
		
		internal static string ResourceKeyThree = ResourceStrings.bem(33762);
		
		internal static string ResourceKeyFour = ResourceStrings.bem(34044);
		
		internal static string ResourceKeyFive = ResourceStrings.bem(34075);
		
		internal static string ResourceKeySix = ResourceStrings.bem(34134);
		
		internal static string ResourceKeySeven = ResourceStrings.bem(34205);
		
		internal static string ResourceKeyEight = ResourceStrings.bem(32826);
		
		internal static string ResourceKeyNine = ResourceStrings.bem(34218);
		
		internal static string ResourceKeyTen = ResourceStrings.bem(34229);
		
		internal static string ResourceKeyEleven = ResourceStrings.bem(34292);
		
		internal static string ResourceKeyTwelve = ResourceStrings.bem(34365);
		
		internal static string ResourceKeyThirteen = ResourceStrings.bem(34374);
		
		internal static string ResourceKeyFourteen = ResourceStrings.bem(34435);
	}
}
