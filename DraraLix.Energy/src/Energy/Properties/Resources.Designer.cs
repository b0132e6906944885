namespace DraraLix.Energy.Properties
{
    /// <summary>
    /// The texts of the energy management screens and messages (Resources.resx), read for the current UI culture.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new System.Resources.ResourceManager("DraraLix.Energy.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture { get; set; }

        internal static string AddSelectionGroupFailed
        {
            get { return ResourceManager.GetString("AddSelectionGroupFailed", Culture); }
        }

        internal static string CancelFailed
        {
            get { return ResourceManager.GetString("CancelFailed", Culture); }
        }

        internal static string CheckSelectionGroupChannelsFailed
        {
            get { return ResourceManager.GetString("CheckSelectionGroupChannelsFailed", Culture); }
        }

        internal static string ConfirmDeleteSelectionGroup
        {
            get { return ResourceManager.GetString("ConfirmDeleteSelectionGroup", Culture); }
        }

        internal static string ConfirmDeleteSelectionGroupCaption
        {
            get { return ResourceManager.GetString("ConfirmDeleteSelectionGroupCaption", Culture); }
        }

        internal static string EnergyManagement
        {
            get { return ResourceManager.GetString("EnergyManagement", Culture); }
        }

        internal static string EnergyManagementMenuCaption
        {
            get { return ResourceManager.GetString("EnergyManagementMenuCaption", Culture); }
        }

        internal static string LoadDataFailed
        {
            get { return ResourceManager.GetString("LoadDataFailed", Culture); }
        }

        internal static string NewCostCenterDescription
        {
            get { return ResourceManager.GetString("NewCostCenterDescription", Culture); }
        }

        internal static string NewTopologyDescription
        {
            get { return ResourceManager.GetString("NewTopologyDescription", Culture); }
        }

        internal static string NoChannelsSelected
        {
            get { return ResourceManager.GetString("NoChannelsSelected", Culture); }
        }

        internal static string NoSelectionGroupSelected
        {
            get { return ResourceManager.GetString("NoSelectionGroupSelected", Culture); }
        }

        internal static string OkFailed
        {
            get { return ResourceManager.GetString("OkFailed", Culture); }
        }

        internal static string OnlyOneCostCenterAllowed
        {
            get { return ResourceManager.GetString("OnlyOneCostCenterAllowed", Culture); }
        }

        internal static string PrintReportsMenuCaption
        {
            get { return ResourceManager.GetString("PrintReportsMenuCaption", Culture); }
        }

        internal static string ReportEnergyConsumption
        {
            get { return ResourceManager.GetString("ReportEnergyConsumption", Culture); }
        }

        internal static string ReportEnergyCounters
        {
            get { return ResourceManager.GetString("ReportEnergyCounters", Culture); }
        }

        internal static string ReportLoadProfileGraphs
        {
            get { return ResourceManager.GetString("ReportLoadProfileGraphs", Culture); }
        }

        internal static string ReportRecordedValuesGraphs
        {
            get { return ResourceManager.GetString("ReportRecordedValuesGraphs", Culture); }
        }

        internal static string SaveFailed
        {
            get { return ResourceManager.GetString("SaveFailed", Culture); }
        }
    }
}
