using App.Core;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DraraLix.Actions.Resources
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	public class ModuleStrings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				ResourceManager resourceManager = null;
				try
				{
					if (object.ReferenceEquals(ModuleStrings.resourceMan, null))
					{
						resourceManager = new ResourceManager("DraraLix.Actions.Resources.ModuleStrings", typeof(ModuleStrings).Assembly);
						ModuleStrings.resourceMan = resourceManager;
					}
					return ModuleStrings.resourceMan;
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception, resourceManager);
					throw;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				try
				{
					return ModuleStrings.resourceCulture;
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
			set
			{
				try
				{
					ModuleStrings.resourceCulture = value;
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception, value);
					throw;
				}
			}
		}

		public static string buttonActionLinesContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(178), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonActionsContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(227), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonAddContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(268), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonApplyContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(301), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonCancelContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(338), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonCheckAndRepairContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(377), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonDeleteContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(432), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonEditContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(471), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonExecuteActionContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(506), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonOk
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(559), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonOkContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(576), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonResetGridContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(607), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonSaveContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(652), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonSaveGridContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(687), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string buttonServiceAdminContent
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(730), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string errorCanNotConnectToService
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(781), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string gridColumnChooser
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(836), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string gridGroupByText
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(871), ModuleStrings.resourceCulture);
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception);
					throw;
				}
			}
		}

		public static string messageTitleGettingServiceStatus
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(902), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string messageTitleLoadingData
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(967), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string messageTitleSelectedActionChanged
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1014), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string messageTitleSelectedActionLineChanged
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1081), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string messageUnknownActionType
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1156), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string questionMessageActionDelete
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1205), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string questionMessageActionLineDelete
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1260), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string questionMessageRecoveryDelete
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1323), ModuleStrings.resourceCulture);
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception);
					throw;
				}
			}
		}

		public static string questionTitleContinue
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1382), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsLabelActive
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1425), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsLabelDescription
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1486), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsLabelId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1557), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsTabEmail
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1610), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsTabModbusRtu
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1665), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionDetailsTabModbusTcp
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1728), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelAddressTo
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1791), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelBit
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1866), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelBits
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1929), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelByteOrder
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(1994), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelComPort
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2069), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelDeviceAddress
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2140), ModuleStrings.resourceCulture);
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelHostname
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2223), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelIsActive
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2296), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelMessage
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2369), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelPortNumber
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2440), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelRegisterNumber
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2517), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelRegisterType
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2602), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelSubject
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2683), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLineDetailsLabelValue
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2754), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesActive
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2821), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesDescription
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2868), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnActive
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2925), ModuleStrings.resourceCulture);
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnAddressTo
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(2992), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnBits
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3065), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnByteOrder
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3128), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnComPort
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3201), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnDeviceAddress
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3270), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnHostname
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3351), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3422), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnMessage
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3481), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnPortNumber
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3550), ModuleStrings.resourceCulture);
				}
				catch (Exception exception)
				{
					ExceptionLogger.Report(exception);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnRegisterNumber
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3625), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnRegisterType
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3708), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnSubject
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3787), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesGridColumnValue
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3856), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionLinesId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3921), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionsGridColumnActive
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(3960), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionsGridColumnDescription
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4019), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenActionsGridColumnId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4088), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairChannelId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4139), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairChannels
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4198), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairCheck
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4255), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairClearList
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4306), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairConflicts
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4365), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairDeletePlannedRecoveries
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4424), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairDeviceId
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4511), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairEndDateAndTime
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4568), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairEndDateTime
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4637), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairRecoverSelected
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4700), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairRefreshPlannedRecoveries
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4771), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairSource
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4860), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairStartAutoRecover
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4913), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairStartDateAndTime
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(4986), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenCheckAndRepairStartDateTime
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5059), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesButtonRestart
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5126), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesButtonStart
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5181), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesButtonStop
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5232), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesLabelService
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5281), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesLabelStartupMode
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5334), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesLabelStatus
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5395), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenServicesPageTitle
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5446), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string screenTitleCheckAndRepair
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5493), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string titleActionLines
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5544), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		public static string titleActions
		{
			get
			{
				try
				{
					return ModuleStrings.ResourceManager.GetString(EmbeddedBlobCache.GetString(5577), ModuleStrings.resourceCulture);
				}
				catch (Exception e)
				{
					ExceptionLogger.Report(e);
					throw;
				}
			}
		}

		internal ModuleStrings()
		{
		}
	}
}
