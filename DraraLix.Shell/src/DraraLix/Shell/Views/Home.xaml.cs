/*
 * A home view that binds the given view model, translates its texts and disables the Scada button
 * when the resolved license lacks Scada functionality. The count button reports a row total or the
 * tables that could not be counted. Errors are logged and rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using DraraLix.Global;
using DraraLix.Shell.Interfaces;

namespace DraraLix.Shell.Views
{
	/// <summary>
	/// Interaction logic for Home.xaml
	/// </summary>
	public partial class Home
	{
		#region Private Members

		private readonly DraraLix.Licensing.ProductLicense _license;

		#endregion

		#region Public Constructors

		public Home(IUnityContainer container, IEventAggregator ag, IShellViewModel vm)
		{
			this.DataContext = vm;

			this.InitializeComponent();

            // Must be resolved before SetupScreen, which reads _license.
            _license = container.Resolve<DraraLix.Licensing.ProductLicense>();

			this.SetupScreen();
		}
		#endregion
        
		private void SetupScreen()
		{
		    try
		    {
		        this.TranslateTexts(this.Name);
                
                // The button is both disabled and dimmed to 40% opacity, so the missing feature is
                // visible.
                if (this._license.License.IsAppFunctionalityActive(DraraLix.Licensing.FunctionalityCheck.ScadaFunctionality) == false)
                {
                    this.btnScada.IsEnabled = false;
                    this.btnScada.Opacity = 0.4;
                }
		    }
		    catch (Exception ex)
		    {
                ex.LogException(this);
                throw;
		    }
		}

		private void BtnCount_OnClick(object sender, RoutedEventArgs e)
		{
			string tablesCount = String.Empty;
			int num = 0;
			
			try
			{
				// The return value is the row total; tablesCount collects the tables that could
				// not be counted.
				num = GlobalUtility.CountAllTableRow(out tablesCount);

				string message = String.Empty;
				// A non-empty tablesCount replaces the total in the message with the failure text
				// and the list of failing tables.
				if (!String.IsNullOrEmpty(tablesCount))
					message = (String.Concat(DraraLix.Shell.Properties.Resources.ErrorMessage_CanNotCountTables, tablesCount));
				else
					message = (String.Concat(DraraLix.Shell.Properties.Resources.Message_TablesCount, num));

				GlobalUtility.GetResultOfMessageToUser(message);
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e, tablesCount, num);
				throw;
			}
		}

		private async void BtnTest_OnClick(object sender, RoutedEventArgs e)
		{
		}
	}
}
