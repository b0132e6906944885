/*
 * An About window that shows the version and opens client or service license dialogs. The
 * constructor looks up a Windows service and, if it is absent, disables the two service-license
 * links. Each of the four click handlers builds a Licensing WPF window and embeds a WinForms info
 * form or activation wizard in it as a child. It then shows that window modally and, once it
 * returns, acts on the result. The shared _kl field holds the host window currently open, and
 * childForm_FormClosed closes and clears it when the embedded form closes. Every handler logs the
 * exception with its local state and rethrows it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using DraraLix.Global;
using DraraLix.Shell.Properties;


namespace DraraLix.Shell.Views
{
	/// <summary>
	/// Interaction logic for About.xaml
	/// </summary>
	public partial class About
	{
		#region Private Members

		/// <summary>
		/// Container that the client license handlers resolve their ProductLicense from on every
		/// click.
		/// </summary>
		private readonly IUnityContainer _uc;
		/// <summary>
		/// Host window for the dialog that is open now; each click replaces it, and
		/// childForm_FormClosed closes it and sets it back to null.
		/// </summary>
		private Licensing _kl;

		/// <summary>
		/// Null when CheckIfServiceExists found no matching service; the service-license info
		/// handler reads its Status and may stop it.
		/// </summary>
		private readonly System.ServiceProcess.ServiceController _service;

		#endregion

		#region Public Constructors

		public About(IUnityContainer uc)
		{
			this._uc = uc;

			this.InitializeComponent();

			// Runs after InitializeComponent because the null branch below changes named controls
			// created there.
			this._service = this.CheckIfServiceExists();

            // Both service links are disabled and greyed out because the service handlers depend
            // on the service being present.
            if (null == this._service)
            {
                this.txtShowServiceLicense.IsEnabled = false;
                this.txtShowServiceLicense.Foreground = SystemColors.GrayTextBrush;

                this.txtActivateServiceLicense.IsEnabled = false;
                this.txtActivateServiceLicense.Foreground = SystemColors.GrayTextBrush;
            }
          
			this.txtVersion.Text = GlobalUtility.GetVersion(DraraLix.Licensing.Licensing.Instance.ExecutableDependsOn);
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// Wired to each embedded WinForms form; closing the WPF host here ends the ShowDialog call
		/// in the handler that opened it.
		/// </summary>
		void childForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// Guards against a close arriving when no host is recorded.
				if (null != this._kl)
				{
					this._kl.Close();
				}
				this._kl = null;
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e);
				throw;
			}
		}

		#endregion

		#region Licensing

		/// <summary>
		/// Resolves the client license and refuses to open unless application functionality is
		/// active. It shows the license info, then works out the client license path and shuts the
		/// application down if a non-native client has no license file there.
		/// </summary>
		private void txtShowLicense_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DraraLix.Licensing.ProductLicense license = null;
			DraraLix.Licensing.frmLicenseInfo license_form = null;
			string configPath = null;
			try
			{
				license = this._uc.Resolve<DraraLix.Licensing.ProductLicense>();
				// The ApplicationException thrown here is caught below, logged and rethrown, so no
				// window opens.
				if (false == license.License.IsAppFunctionalityActive(DraraLix.Licensing.FunctionalityCheck.ApplicationFunctionality))
				{
					throw new ApplicationException(Properties.Resources.Message_InvalidLicenseKeyStatus);
				}

				this._kl = new Licensing();
				this._kl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				this._kl.Title = Properties.Resources.Title_LicenseInformation;
				this._kl.Width = 670;
				this._kl.Height = 580;

				// TopLevel is set to false so that a WinForms Form can be placed as a child
				// control of the host below.
				license_form = new DraraLix.Licensing.frmLicenseInfo(license, license.ApplicationInfo.Description, false);
				license_form.TopLevel = false;
				license_form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				license_form.FormClosed += childForm_FormClosed;
				license_form.Show();

				// Attach WinForms form
				this._kl.formToHost.Child = license_form;
				// Show WpfForm
				bool? dialogHost = this._kl.ShowDialog();

				// A setting equal to Licensing.Local is used unchanged; any other value is a file
				// name joined to ConfigPath, e.g. "client.lic" becomes ConfigPath\client.lic.
				if (String.Equals(Settings.Default.ClientLicenseFile, DraraLix.Licensing.Licensing.Local))
				{
					configPath = Settings.Default.ClientLicenseFile;
				}
				else
				{
					configPath = Path.Combine(DraraLix.Shell.Global.Constants.ConfigPath, Settings.Default.ClientLicenseFile);
				}

				// DO NOT reconfigure Native Client
				if (false == license.License.IsNativeClient())
				{
					// Runs only after the dialog has closed, so a license removed in the dialog
					// leaves a non-native client without a file and stops the whole application.
					if (false == File.Exists(configPath))
					{
						App.Current.Shutdown();
					}
				}
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e, license, license_form, configPath);
				throw;
			}
		}

		/// <summary>
		/// Hosts the activation wizard for the container's client license. On success it writes the
		/// license to the client path and switches storage to file before reloading, so the reload
		/// reads the file just written.
		/// </summary>
		private void txtActivateLicense_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DraraLix.Licensing.ProductLicense license = null;
			DraraLix.Licensing.frmActivationWizard form = null;

			try
			{
				license = this._uc.Resolve<DraraLix.Licensing.ProductLicense>();

				this._kl = new Licensing();
				this._kl.Title = Properties.Resources.Message_Activation;
				this._kl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				this._kl.Width = 550;
				this._kl.Height = 420;

				form = new DraraLix.Licensing.frmActivationWizard(license);
				form.TopLevel = false;
				form.FormClosed += childForm_FormClosed;
				form.Show();

				// Attach WinForms form
				this._kl.formToHost.Child = form;
				// Show WpfForm
				bool? dialogHost = this._kl.ShowDialog();

				// Read after ShowDialog returns, so it reflects the wizard's final outcome.
				if (form.IsSuccesfull)
				{
					string configFile;
					if (String.Equals(Settings.Default.ClientLicenseFile, DraraLix.Licensing.Licensing.Local))
					{
						configFile = Settings.Default.ClientLicenseFile;
					}
					else
					{
						configFile = Path.Combine(DraraLix.Shell.Global.Constants.ConfigPath, Settings.Default.ClientLicenseFile);
					}

					// Serialize must come before LoadLicense, because the reload in file mode
					// expects the file to exist.
					license.License.Serialize(configFile);

					license.License.SetLicenseStorageMode(LogicNP.CryptoLicensing.LicenseStorageMode.ToFile);

					bool reloadLicense = license.License.LoadLicense();
				}
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e, license, form);
				throw;
			}
		}
		#endregion

		#region Service License

		/// <summary>
		/// Builds a separate service ProductLicense from the service license path and resource
		/// codes, and switches it to registry storage when the config is not local. It requires
		/// service functionality and shows the info form. Afterwards it stops a running service if
		/// a non-native license has no file at that path.
		/// </summary>
		private void txtShowServiceLicense_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			string licenseKeyFileLocation = null;
			DraraLix.Licensing.ProductLicense license = null;
			DraraLix.Licensing.frmLicenseInfo license_form = null;

			try
			{
				if (String.Equals(Settings.Default.ServiceLicenseFile, DraraLix.Licensing.Licensing.Local))
				{
					licenseKeyFileLocation = Settings.Default.ServiceLicenseFile;
				}
				else
				{
					licenseKeyFileLocation = Path.Combine(DraraLix.Shell.Global.Constants.ConfigPath, Settings.Default.ServiceLicenseFile);
				}

				// The product code is the service app code from resources joined to the service
				// product code.
				license = new DraraLix.Licensing.ProductLicense(LogicNP.CryptoLicensing.LicenseStorageMode.ToFile, licenseKeyFileLocation, String.Concat(Properties.Resources.Servie_AppCode, Properties.Resources.Service_ProductCode));

				// For Local Service License File Location should not be empty.
				license.License.SetLicenseKeyFileLocation(String.Concat(Properties.Resources.Servie_AppCode, DraraLix.Shell.Global.Constants.ServiceConstants.FileConfig));

				license.License.SetConfigInitialFile(Properties.Resources.Service_AppCode_FileConfig);

				// For the Service License, read the request key from the registry
				if (false == license.License.IsLocalConfig())
				{
					// Storage mode and location change together, so the license reads from the
					// registry path instead of the file.
					license.License.SetLicenseStorageMode(LogicNP.CryptoLicensing.LicenseStorageMode.ToRegistry);
					license.License.SetConfigFileLocation(Properties.Resources.Service_RegistryPath);
				}

				// As with the client link, an inactive service license throws before any window is
				// built.
				if (false == license.License.IsAppFunctionalityActive(DraraLix.Licensing.FunctionalityCheck.ServiceFunctionality))
				{
					throw new ApplicationException(Properties.Resources.Message_InvalidServiceLicenseKeyStatus);
				}

				this._kl = new Licensing();
				this._kl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				this._kl.Title = Properties.Resources.Title_ServiceLicenseInformation;
				this._kl.Width = 670;
				this._kl.Height = 580;

				license_form = new DraraLix.Licensing.frmLicenseInfo(license, license.ApplicationInfo.Description, false);
				license_form.TopLevel = false;
				license_form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				license_form.FormClosed += childForm_FormClosed;
				license_form.Show();

				// Attach WinForms form
				this._kl.formToHost.Child = license_form;
				// Show WpfForm
				bool? dialogHost = this._kl.ShowDialog();

				// DO NOT reconfigure Native Client
				if (false == license.License.IsNativeClient())
				{
					if (false == File.Exists(licenseKeyFileLocation))
					{
						// Stops the service only while it is running; _service is set whenever
						// this link is enabled.
						if (System.ServiceProcess.ServiceControllerStatus.Running == _service.Status)
						{
							this._service.Stop();
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e, licenseKeyFileLocation, license, license_form);
				throw;
			}
		}

		/// <summary>
		/// Activates the service license much as the client activation does, but on a freshly built
		/// service license. Unlike the info handler it skips the registry switch and the
		/// functionality check, so activation can run on an inactive license.
		/// </summary>
		private void txtActivateServiceLicense_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			string licenseKeyFileLocation = null;
			DraraLix.Licensing.ProductLicense license = null;
			DraraLix.Licensing.frmActivationWizard form = null;

			try
			{
				if (String.Equals(Settings.Default.ServiceLicenseFile, DraraLix.Licensing.Licensing.Local))
				{
					licenseKeyFileLocation = Settings.Default.ServiceLicenseFile;
				}
				else
				{
					licenseKeyFileLocation = Path.Combine(DraraLix.Shell.Global.Constants.ConfigPath, Settings.Default.ServiceLicenseFile);
				}

				license = new DraraLix.Licensing.ProductLicense(LogicNP.CryptoLicensing.LicenseStorageMode.ToFile, licenseKeyFileLocation, String.Concat(Properties.Resources.Servie_AppCode, Properties.Resources.Service_ProductCode));

				// For Local Service License File Location should not be empty.
				license.License.SetLicenseKeyFileLocation(String.Concat(Properties.Resources.Servie_AppCode, DraraLix.Shell.Global.Constants.ServiceConstants.FileConfig));

				license.License.SetConfigInitialFile(Properties.Resources.Service_AppCode_FileConfig);

				this._kl = new Licensing();
				this._kl.Title = Properties.Resources.Message_ServiceActivation;
				this._kl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				this._kl.Width = 550;
				this._kl.Height = 420;

				form = new DraraLix.Licensing.frmActivationWizard(license);
				form.TopLevel = false;
				form.FormClosed += childForm_FormClosed;
				form.Show();

				// Attach WinForms form
				this._kl.formToHost.Child = form;
				// Show WpfForm
				bool? dialogHost = this._kl.ShowDialog();

				// On success the service license file path is computed again with the same Local
				// rule and written before reloading.
				if (form.IsSuccesfull)
				{
					string configFile;
					if (String.Equals(Settings.Default.ServiceLicenseFile, DraraLix.Licensing.Licensing.Local))
					{
						configFile = Settings.Default.ServiceLicenseFile;
					}
					else
					{
						configFile = Path.Combine(DraraLix.Shell.Global.Constants.ConfigPath, Settings.Default.ServiceLicenseFile);
					}

					license.License.Serialize(configFile);

					license.License.SetLicenseStorageMode(LogicNP.CryptoLicensing.LicenseStorageMode.ToFile);

					bool reloadLicense = license.License.LoadLicense();
				}
			}
			catch (Exception ex)
			{
				ex.LogException(this, sender, e, licenseKeyFileLocation, license, form);
				throw;
			}
		}
		#endregion

		/// <summary>
		/// Returns the first service whose name equals the resource name on the resource computer,
		/// or null when none match.
		/// </summary>
		private System.ServiceProcess.ServiceController CheckIfServiceExists()
		{
			System.ServiceProcess.ServiceController[] services = null;
			System.ServiceProcess.ServiceController service = null;
			try
			{
				try
				{
					services = System.ServiceProcess.ServiceController.GetServices(Properties.Resources.ComputerName);
					service = services.FirstOrDefault(s => s.ServiceName.Equals(Properties.Resources.Service_Name));
				}
				catch
				{
					// Any failure while listing or matching services becomes null, which the
					// constructor treats as the service being absent.
					return null;
				}
				return service;
			}
			catch (Exception ex)
			{
				ex.LogException(this, services, service);
				throw;
			}
		}
	}
}
