using App;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
namespace DraraLix.Energy.Resources
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	public class ModuleStrings
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal ModuleStrings()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				ResourceManager result;
				if (object.ReferenceEquals(ModuleStrings.resourceMan, null))
				{
					ResourceManager resourceManager = new ResourceManager(u.xg(133), typeof(ModuleStrings).Assembly);
					ModuleStrings.resourceMan = resourceManager;
				}
				result = ModuleStrings.resourceMan;
				return result;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return ModuleStrings.resourceCulture;
			}
			set
			{
				ModuleStrings.resourceCulture = value;
			}
		}

		public static string buttonAddCostCenterContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(220), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonAddOverviewCenterContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(273), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonApplyContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(334), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonCancelContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(371), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonDeleteContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(410), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonExitContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(449), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonOkContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(484), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonPrintContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(515), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonSaveContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(552), ModuleStrings.resourceCulture);
			}
		}

		public static string buttonScheduleContent
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(587), ModuleStrings.resourceCulture);
			}
		}

		public static string labelId
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(630), ModuleStrings.resourceCulture);
			}
		}

		public static string labelNewCostCenter
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(645), ModuleStrings.resourceCulture);
			}
		}

		public static string labelNewOverviewCenter
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(682), ModuleStrings.resourceCulture);
			}
		}

		public static string menuEnergyManagement
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(727), ModuleStrings.resourceCulture);
			}
		}

		public static string menuPrint
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(768), ModuleStrings.resourceCulture);
			}
		}

		public static string messageCheckSelectionGroupChannelsFailed
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(787), ModuleStrings.resourceCulture);
			}
		}

		public static string messageCostCenterCannotBeNull
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(868), ModuleStrings.resourceCulture);
			}
		}

		public static string messageCostCenterIdAlreadyInUse
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(927), ModuleStrings.resourceCulture);
			}
		}

		public static string messageNoChannelsSelectedForCostCenter
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(990), ModuleStrings.resourceCulture);
			}
		}

		public static string messageTitleAddingGroupFailed
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1067), ModuleStrings.resourceCulture);
			}
		}

		public static string messageTitleError
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1126), ModuleStrings.resourceCulture);
			}
		}

		public static string messageTitleLoadingData
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1161), ModuleStrings.resourceCulture);
			}
		}

		public static string questionMessageCostCenterDelete
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1208), ModuleStrings.resourceCulture);
			}
		}

		public static string questionTitleContinue
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1271), ModuleStrings.resourceCulture);
			}
		}

		public static string reportEnergyConsumptionTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1314), ModuleStrings.resourceCulture);
			}
		}

		public static string reportEnergyCountersTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1371), ModuleStrings.resourceCulture);
			}
		}

		public static string reportLoadProfilesTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1422), ModuleStrings.resourceCulture);
			}
		}

		public static string reportRecordedValuesGraphTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1469), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelAddress
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1530), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelAvailableChannels
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1601), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelAvailableSources
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1692), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelCity
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1781), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelCountry
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1846), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelDescription
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1917), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelId
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(1996), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelLocation
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2057), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelSelectedChannels
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2130), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelSelectedSources
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2219), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelStreet
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2306), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelTag
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2375), ModuleStrings.resourceCulture);
			}
		}

		public static string screenCostCenterDetailsLabelZipcode
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2438), ModuleStrings.resourceCulture);
			}
		}

		public static string screenEnergyUsageTimePeriod
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2509), ModuleStrings.resourceCulture);
			}
		}

		public static string screenEnergyViewTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2564), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelAdjustTime
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2607), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelEnd
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2670), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelSelectedEnd
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2719), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelSelectedStart
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2784), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelSelectReport
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2853), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewLabelStart
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2920), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTimeSelectionCustom
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(2973), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTimeSelectionLastMonth
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(3044), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTimeSelectionLastQuarter
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(3121), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTimeSelectionLastWeek
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(3202), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTimeSelectionLastYear
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(3277), ModuleStrings.resourceCulture);
			}
		}

		public static string screenReportViewTitle
		{
			get
			{
				return ModuleStrings.ResourceManager.GetString(u.xg(3352), ModuleStrings.resourceCulture);
			}
		}
	}
}
