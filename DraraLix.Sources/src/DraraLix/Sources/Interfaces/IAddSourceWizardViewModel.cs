/*
 * Declares the contract of a wizard view model that builds or edits a Source from a chosen Device.
 * It exposes the device and serial port lists, step visibility flags, navigation button states,
 * validation, busy and error state, and Prism commands for moving between steps and testing the
 * connection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Sources.Interfaces
{
	public interface IAddSourceWizardViewModel
	{
		List<Device> DeviceList { get; set; }
		Device Device { get; set; }
		Source Source { get; set; }
		List<SerialPort> SerialPorts { get; set; }
		string ConnectionTestResult { get; set; }
		/// <summary>
		/// The step flags are numbered non-contiguously (1, 5, 6, 21–27, 51, 52). Each flag is
		/// settable, so an implementation can show any step directly.
		/// </summary>
		bool Step1Visible { get; set; }
		bool Step5Visible { get; set; }
		bool Step6Visible { get; set; }
		bool Step21Visible { get; set; }
		bool Step22Visible { get; set; }
		bool Step23Visible { get; set; }
		bool Step24Visible { get; set; }
		bool Step25Visible { get; set; }
		bool Step26Visible { get; set; }
		bool Step27Visible { get; set; }
		bool Step51Visible { get; set; }
		bool Step52Visible { get; set; }
		/// <summary>
		/// The button states have getters only, so callers of this interface can read them but not
		/// set them.
		/// </summary>
		bool PreviousButtonEnabled { get; }
		bool NextButtonEnabled { get; }
		bool FinishButtonEnabled { get; }
		bool InputIsValid { get; set; }
		bool ShowInterval { get; }
		/// <summary>
		/// Device selection passes an object parameter, while navigation and connection testing
		/// pass a string.
		/// </summary>
		DelegateCommand<object> SelectedDeviceChangedCommand { get; }
		DelegateCommand<string> NextCommand { get; }
		DelegateCommand<string> PreviousCommand { get; }
		DelegateCommand<string> TestConnectionCommand { get; }
		DelegateCommand ShowOpcServersCommand { get; }
		bool HasErrors { get; }
		string ErrorMessage { get; }
		bool IsBusy { get; set; }
		bool RefreshNeeded { get; set; }
		event PropertyChangedEventHandler PropertyChanged;
		void LoadDevices();
		bool IsEdit { get; set; }
	}
}
