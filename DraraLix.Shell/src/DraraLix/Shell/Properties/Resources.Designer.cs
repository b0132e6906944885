namespace DraraLix.Shell.Properties
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DraraLix.Shell.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Message_InvalidLicenseKeyStatus
        {
            get { return ResourceManager.GetString("Message_InvalidLicenseKeyStatus", resourceCulture); }
        }

        internal static string Title_LicenseInformation
        {
            get { return ResourceManager.GetString("Title_LicenseInformation", resourceCulture); }
        }

        internal static string Message_Activation
        {
            get { return ResourceManager.GetString("Message_Activation", resourceCulture); }
        }

        internal static string Servie_AppCode
        {
            get { return ResourceManager.GetString("Servie_AppCode", resourceCulture); }
        }

        internal static string Service_ProductCode
        {
            get { return ResourceManager.GetString("Service_ProductCode", resourceCulture); }
        }

        internal static string Service_AppCode_FileConfig
        {
            get { return ResourceManager.GetString("Service_AppCode_FileConfig", resourceCulture); }
        }

        internal static string Service_RegistryPath
        {
            get { return ResourceManager.GetString("Service_RegistryPath", resourceCulture); }
        }

        internal static string Message_InvalidServiceLicenseKeyStatus
        {
            get { return ResourceManager.GetString("Message_InvalidServiceLicenseKeyStatus", resourceCulture); }
        }

        internal static string Title_ServiceLicenseInformation
        {
            get { return ResourceManager.GetString("Title_ServiceLicenseInformation", resourceCulture); }
        }

        internal static string Message_ServiceActivation
        {
            get { return ResourceManager.GetString("Message_ServiceActivation", resourceCulture); }
        }

        internal static string ComputerName
        {
            get { return ResourceManager.GetString("ComputerName", resourceCulture); }
        }

        internal static string Service_Name
        {
            get { return ResourceManager.GetString("Service_Name", resourceCulture); }
        }

        internal static string ErrorMessage_CanNotCountTables
        {
            get { return ResourceManager.GetString("ErrorMessage_CanNotCountTables", resourceCulture); }
        }

        internal static string Message_TablesCount
        {
            get { return ResourceManager.GetString("Message_TablesCount", resourceCulture); }
        }

        internal static string DraraLixTrialTitle
        {
            get { return ResourceManager.GetString("DraraLixTrialTitle", resourceCulture); }
        }

        internal static string DraraLixProTitle
        {
            get { return ResourceManager.GetString("DraraLixProTitle", resourceCulture); }
        }

        internal static string MenuOverview
        {
            get { return ResourceManager.GetString("MenuOverview", resourceCulture); }
        }

        internal static string MenuEnergyManagement
        {
            get { return ResourceManager.GetString("MenuEnergyManagement", resourceCulture); }
        }

        internal static string MenuPowerQuality
        {
            get { return ResourceManager.GetString("MenuPowerQuality", resourceCulture); }
        }

        internal static string MenuScada
        {
            get { return ResourceManager.GetString("MenuScada", resourceCulture); }
        }

        internal static string MenuLoadControl
        {
            get { return ResourceManager.GetString("MenuLoadControl", resourceCulture); }
        }

        internal static string MenuTools
        {
            get { return ResourceManager.GetString("MenuTools", resourceCulture); }
        }

        internal static string MenuToolsJobMaintenance
        {
            get { return ResourceManager.GetString("MenuToolsJobMaintenance", resourceCulture); }
        }

        internal static string MenuToolsActions
        {
            get { return ResourceManager.GetString("MenuToolsActions", resourceCulture); }
        }

        internal static string MenuToolsPrinterConfiguration
        {
            get { return ResourceManager.GetString("MenuToolsPrinterConfiguration", resourceCulture); }
        }

        internal static string MenuToolsLogging
        {
            get { return ResourceManager.GetString("MenuToolsLogging", resourceCulture); }
        }

        internal static string MenuToolsServicesAdmin
        {
            get { return ResourceManager.GetString("MenuToolsServicesAdmin", resourceCulture); }
        }

        internal static string MenuToolsConfigurations
        {
            get { return ResourceManager.GetString("MenuToolsConfigurations", resourceCulture); }
        }

        internal static string MenuSettings
        {
            get { return ResourceManager.GetString("MenuSettings", resourceCulture); }
        }

        internal static string MenuSettingsPorts
        {
            get { return ResourceManager.GetString("MenuSettingsPorts", resourceCulture); }
        }

        internal static string MenuSettingsLoadControl
        {
            get { return ResourceManager.GetString("MenuSettingsLoadControl", resourceCulture); }
        }

        internal static string MenuHelpAbout
        {
            get { return ResourceManager.GetString("MenuHelpAbout", resourceCulture); }
        }

        internal static string ErrorLoadingData
        {
            get { return ResourceManager.GetString("ErrorLoadingData", resourceCulture); }
        }

        internal static string ErrorSavingData
        {
            get { return ResourceManager.GetString("ErrorSavingData", resourceCulture); }
        }

        internal static string ValidationErrorsOnField
        {
            get { return ResourceManager.GetString("ValidationErrorsOnField", resourceCulture); }
        }
    }
}
