using System.Windows;
using System.Windows.Forms.Integration;

namespace DraraLix.Shell.Views
{
	/// <summary>
	/// Interaction logic for Licensing.xaml
	/// </summary>
	public partial class Licensing
	{
		#region Public Constructors

		/// <summary>
		/// This is the host window. Callers put a WinForms form into formToHost and show it as a
		/// dialog.
		/// </summary>
		public Licensing()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}
