using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;
using EmbeddedResources;


namespace DraraLix.BaseData.Resources
{

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public class ModuleStrings
	{

		#region // *******************************************************************
		#region // Members -- Instance
		
		private static System.Resources.ResourceManager resourceMan;
		
		private static System.Globalization.CultureInfo resourceCulture;
		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ModuleStrings()
		{
		}
		
		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Resources.ResourceManager ResourceManager
		{ // Accessor ----------
			get
			{ // Get -----------
				try
				{ // Try ------

					if ((object.ReferenceEquals(resourceMan, null)))
					{ // If ---

						System.Resources.ResourceManager temp = new System.Resources.ResourceManager("DraraLix.BaseData.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
						resourceMan = temp;
						
					} // -------


					return resourceMan;

				} // Try -------
				catch (Exception ex)
				{ // Catch -----
					ExceptionReporter.OnUnhandledException(ex, resourceMan); throw;
				} // Catch -----				
			} // Get ------------
		} // -----------------

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{ // Accessor ----------
			get
			{ // Get -----------
				try
				{ // Try ------

					return resourceCulture;

				} // Try -------
				catch (Exception ex)
				{ // Catch -----
					ExceptionReporter.OnException(ex); throw;
				} // Catch -----
			} // Get ------------

			set
			{ // Set -----------
				try
				{ // Try ------

					resourceCulture = value;

				} // Try -------
				catch (Exception ex)
				{ // Catch -----
					ExceptionReporter.OnUnhandledException(ex, value); throw;
				} // Catch -----
			} // Set -----------
		} // -----------------		
		#endregion // --------------------------------------------------------------
		#endregion // --------------------------------------------------------------
		
		/// <summary>
		///   Looks up a localized string similar to Add.
		/// </summary>
		public static string buttonAddContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonAddContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Apply.
		/// </summary>
		public static string buttonApplyContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonApplyContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Cancel.
		/// </summary>
		public static string buttonCancelContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonCancelContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Configurations.
		/// </summary>
		public static string buttonConfigurationContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonConfigurationContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Delete.
		/// </summary>
		public static string buttonDeleteContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonDeleteContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Reset.
		/// </summary>
		public static string buttonGridResetContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonGridResetContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Save.
		/// </summary>
		public static string buttonGridSaveContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonGridSaveContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Groups.
		/// </summary>
		public static string buttonGroupsContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonGroupsContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Logging.
		/// </summary>
		public static string buttonLoggingContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonLoggingContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to OK.
		/// </summary>
		public static string buttonOkContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonOkContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Refresh.
		/// </summary>
		public static string buttonRefreshContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonRefreshContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Save.
		/// </summary>
		public static string buttonSaveContent { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("buttonSaveContent", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Column Chooser.
		/// </summary>
		public static string gridColumnChooser { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("gridColumnChooser", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Drag a column header here to group by that column. 
		///Press Shift+Alt+Up to Edit.
		/// </summary>
		public static string gridGroupByText { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("gridGroupByText", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Cannot delete serial port that is currently in use..
		/// </summary>
		public static string messageCannotDeleteSerialPortInUse { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageCannotDeleteSerialPortInUse", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Are you sure you want to delete the selected group?.
		/// </summary>
		public static string messageGroupDelete { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageGroupDelete", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Another serial port already exists with that port name..
		/// </summary>
		public static string messagePortnameInUse { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messagePortnameInUse", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Are you sure you want to delete the selected serial port?.
		/// </summary>
		public static string messageSerialPortDelete { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageSerialPortDelete", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Error.
		/// </summary>
		public static string messageTitleError { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageTitleError", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Loading Data.
		/// </summary>
		public static string messageTitleLoadingData { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageTitleLoadingData", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Selected Group Changed.
		/// </summary>
		public static string messageTitleSelectedGroupChanged { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageTitleSelectedGroupChanged", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Selected Serial Port Changed.
		/// </summary>
		public static string messageTitleSelectedSerialPortChanged { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageTitleSelectedSerialPortChanged", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Warning.
		/// </summary>
		public static string messageTitleWarning { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("messageTitleWarning", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Description.
		/// </summary>
		public static string screenConfigurationsGridColumnDescription { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenConfigurationsGridColumnDescription", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Name.
		/// </summary>
		public static string screenConfigurationsGridColumnName { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenConfigurationsGridColumnName", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Value.
		/// </summary>
		public static string screenConfigurationsGridColumnValue { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenConfigurationsGridColumnValue", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Configurations.
		/// </summary>
		public static string screenConfigurationsTitle { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenConfigurationsTitle", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Acknowledged By.
		/// </summary>
		public static string screenLogItemsGridColumnAcknowledgedBy { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnAcknowledgedBy", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Acknowledge Date.
		/// </summary>
		public static string screenLogItemsGridColumnAcknowledgedDate { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnAcknowledgedDate", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Class.
		/// </summary>
		public static string screenLogItemsGridColumnClass { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnClass", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Function.
		/// </summary>
		public static string screenLogItemsGridColumnFunction { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnFunction", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Id.
		/// </summary>
		public static string screenLogItemsGridColumnId { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnId", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Message.
		/// </summary>
		public static string screenLogItemsGridColumnMessage { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnMessage", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Timestamp.
		/// </summary>
		public static string screenLogItemsGridColumnTimestamp { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsGridColumnTimestamp", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Logging.
		/// </summary>
		public static string screenLogItemsTitle { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenLogItemsTitle", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Baud Rate.
		/// </summary>
		public static string screenSerialPortsGridColumnBaudRate { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsGridColumnBaudRate", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Data Bits.
		/// </summary>
		public static string screenSerialPortsGridColumnDataBits { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsGridColumnDataBits", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Name.
		/// </summary>
		public static string screenSerialPortsGridColumnName { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsGridColumnName", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Parity.
		/// </summary>
		public static string screenSerialPortsGridColumnParity { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsGridColumnParity", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Stop Bits.
		/// </summary>
		public static string screenSerialPortsGridColumnStopBits { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsGridColumnStopBits", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Serial Ports.
		/// </summary>
		public static string screenSerialPortsTitle { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("screenSerialPortsTitle", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
		/// <summary>
		///   Looks up a localized string similar to Continue.
		/// </summary>
		public static string titleContinue { // Accessor --------		
			get { // Get ------------
				try
				{ // Try -----------

					// Locate Resource
					return ResourceManager.GetString("titleContinue", resourceCulture);


				} // Try -----------
				catch (Exception ex)
				{ // Catch ---------
					ExceptionReporter.OnException(ex); throw;
				} // Catch ---------				
			} // Get -------------
		} // --------------------		
		
	}
}
