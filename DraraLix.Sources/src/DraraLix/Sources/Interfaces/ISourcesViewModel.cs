/*
 * Declares the contract of the main sources view model. It holds the group, location, source,
 * channel and action collections, the currently selected group, source, channel, link and alarm,
 * and the lists of enum values used by editors. It also exposes the CefSharp browser and the
 * Infragistics tree. Commands cover selection, adding, editing and deleting items, dialog OK,
 * Apply and Cancel, OPC and Smartcontrol browsing, and connection tests. Initialize takes the tree
 * control, and Save is the only other method.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CefSharp.Wpf;
using GeoCoding;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.Classes;
using DraraLix.Common.Controls;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Sources.ViewModels;

namespace DraraLix.Sources.Interfaces
{
	public interface ISourcesViewModel
	{
		event PropertyChangedEventHandler PropertyChanged;
		XamMenuItem OverviewMenuItem { get; }
		ObservableCollection<TreeItem> TreeItems { get; }
		/// <summary>
		/// Groups can be replaced by callers, while SelectableGroups has a getter only.
		/// </summary>
		ObservableCollection<Group> Groups { get; set; }
		ObservableCollection<Group> SelectableGroups { get; }
		ObservableCollection<Location> Locations { get; set; }
		ObservableCollection<Source> Sources { get; set; }
		List<Channel> Channels { get; }
		/// <summary>
		/// Action is fully qualified because the imported System namespace also defines an Action
		/// type, which would make the bare name ambiguous.
		/// </summary>
		ObservableCollection<DataLayer.DataClasses.Action> Actions { get; set; }
		Alarm Alarm { get; set; }
		List<SerialPort> SerialPorts { get; }
		List<Unit> Units { get; }
		Group Group { get; set; }
		Source Source { get; set; }
		Channel Channel { get; set; }
		Link Link { get; set; }
		DateTime LastServiceStart { get; }
		string ConnectionTestResult { get; }
		/// <summary>
		/// These sequences supply the enum choices for Modbus data types, register types, channel
		/// types and byte order.
		/// </summary>
		IEnumerable<ModbusDataTypes> DataTypesValues { get; }
		IEnumerable<RegisterTypes> RegisterTypesValues { get; }
		IEnumerable<ChannelTypes> ChannelTypesValues { get; }
		IEnumerable<ByteOrder> ByteOrderValues { get; }
		bool CanByteOrderChange { get; }
		bool CanGroupChange { get; }
		List<string> EclFunctions { get; }
		List<OpcListItem> OpcItems { get; }

		List<SmartcontrolListItem> SmartcontrolItems { get; }
		string WebUrl { get; }
		XamDataTreeExtended Tree { get; set; }
		XamDataTreeNode SelectedNode { get; set; }
		bool ShowCommunication { get; }
		bool ShowCalculation { get; }
		bool ShowAlarms { get; }
		bool ShowInterval { get; }
		IWpfWebBrowser WebBrowser { get; set; }
		/// <summary>
		/// Channel and alarm selection receive an Infragistics SelectedRowsCollection, while link
		/// selection receives a plain object.
		/// </summary>
		DelegateCommand<SelectedRowsCollection> SelectedChannelChangedCommand { get; }
		DelegateCommand<object> SelectedLinkChangedCommand { get; }
		DelegateCommand<SelectedRowsCollection> SelectedAlarmChangedCommand { get; }
		DelegateCommand AddChannelCommand { get; }

		DelegateCommand AddLinkCommand { get; }

		DelegateCommand AddAlarmCommand { get; }

		DelegateCommand EditChannelCommand { get; }
		DelegateCommand DeleteGroupCommand { get; }
		DelegateCommand DeleteDeviceCommand { get; }
		DelegateCommand DeleteChannelCommand { get; }
		DelegateCommand DeleteLinkCommand { get; }
		DelegateCommand DeleteAlarmCommand { get; }
		DelegateCommand CancelCommand { get; }
		DelegateCommand OkCommand { get; }
		DelegateCommand ApplyCommand { get; }
		DelegateCommand ShowOpcServersCommand { get; }
		DelegateCommand ShowOpcItemsCommand { get; }

		DelegateCommand ShowSmartcontrolItemsCommand { get; }
		DelegateCommand AddGroupCommand { get; }
		/// <summary>
		/// Adding a device and opening the wizard both take a Source argument.
		/// </summary>
		DelegateCommand<Source> AddDeviceCommand { get; }
		DelegateCommand<Source> ShowWizardCommand { get; }
		DelegateCommand<Group> GroupClickedCommand { get; }
		DelegateCommand<Source> SourceClickedCommand { get; }
		DelegateCommand<string> TestConnectionCommand { get; }
		/// <summary>
		/// This is the only command on the interface that also has a setter.
		/// </summary>
		DelegateCommand<Group> ParentGroupChangedCommand { get; set; }
		void Save();
		void Initialize(XamDataTreeExtended tree);
    }
}
