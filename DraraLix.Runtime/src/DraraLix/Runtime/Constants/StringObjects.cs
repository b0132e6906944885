namespace DraraLix.Runtime.Constants
{
    /// <summary>
    /// Names, headers and images of the runtime's menu. The names of List, Graphs and Screens are
    /// those the SCADA module gives its history list, history graph and screens items, so that its
    /// items take their places in this menu.
    /// </summary>
    internal static class StringObjects
    {
        public const string List = "historyListMenu";
        public const string Graphs = "historyGraphMenu";
        public const string Screens = "screens";
        public const string License = "License";

        public const string ListHeader = "List";
        public const string GraphsHeader = "Graphs";
        public const string ScreensHeader = "Screens";
        public const string LicenseHeader = "License";

        public const string MenuItemTag = "RuntimeMenuItem";

        private const string Images = "pack://application:,,,/DraraLix.Runtime;component/Resources/Images/";
        public const string ListLogo = Images + "list.png";
        public const string GraphLogo = Images + "graph.png";
        public const string ScreenLogo = Images + "screen.png";
        public const string LicenseLogo = Images + "license.png";
        public const string LabEntLicenseLogo = Images + "logo_premium.png";
        public const string LabMgtLicenseLogo = Images + "logo_basic_plus.png";
        public const string LabBasicLicenseLogo = Images + "logo_basic.png";
    }
}
