using DraraLix.Common.BaseClasses;
using DraraLix.Scada.Views.History;
using DraraLix.Scada.Views.Screens;

namespace DraraLix.Scada.Resources
{
    /// <summary>
    /// Region and view names the SCADA module navigates to, and its menu texts. The view names
    /// are the names the module initializer registers the views under (their full type names).
    /// </summary>
    public static class ApplicationResources
    {
        /// <summary>
        /// Alias of the shared main region name, so navigation here targets the same region as
        /// other users of StringConst.MAINREGION.
        /// </summary>
        public const string MainRegion = StringConst.MAINREGION;
        public const string ScadaHistoryRegion = "ScadaHistoryRegion";

        /// <summary>
        /// static readonly rather than const because FullName is not a compile-time constant;
        /// renaming or moving a view type changes its name.
        /// </summary>
        public static readonly string ConfigurationViewName = typeof(ScreenConfig).FullName;
        public static readonly string ScadaDesigner = typeof(Designer).FullName;
        public static readonly string HistoryViewName = typeof(HistoryView).FullName;
        public static readonly string HistoryGridViewName = typeof(HistoryList).FullName;
        public static readonly string HistoryGraphViewName = typeof(HistoryGraph).FullName;
        public static readonly string ScadaViewName = typeof(Screen).FullName;

        /// <summary>
        /// Menu texts are looked up on each read, so they follow the current culture.
        /// </summary>
        public static string MenuHeader { get { return ModuleStrings.menuScada; } }
        public static string ScadaConfigMenuName { get { return ModuleStrings.menuScadaConfiguration; } }
        public static string ScreenConfigMenuName { get { return ModuleStrings.menuScadaConfigurationScreens; } }
        public static string ScreenDesignMenuName { get { return ModuleStrings.menuScadaConfigurationDesigner; } }
        public static string GraphsMenuName { get { return ModuleStrings.menuScadaGraphs; } }
        public static string ListMenuName { get { return ModuleStrings.menuScadaGraphsList; } }
        public static string GraphMenuName { get { return ModuleStrings.menuScadaGraphsGraph; } }
        public static string ScreensMenuName { get { return ModuleStrings.menuScadaScreens; } }
    }
}
