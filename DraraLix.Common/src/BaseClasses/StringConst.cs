/*
 * Holds compile-time string constants grouped by area: region names first, then shell, SCADA,
 * service, action, check, base-data, energy, power-quality, report, scheduled-job and source view
 * names. Nothing here runs; callers refer to one shared spelling of each literal instead of
 * repeating it.
 */
namespace DraraLix.Common.BaseClasses
{
    /// <summary>
    /// Because these are const fields, each literal is copied into every referencing assembly when
    /// that assembly compiles, so a changed value only takes effect elsewhere once those assemblies
    /// are rebuilt.
    /// </summary>
    public static class StringConst
    {
        public const string MAINREGION = "MainRegion";
        public const string LEFTREGION = "LeftRegion";
        public const string SOURCEDETAILREGION = "SourcesDetailRegion";
        public const string ENERGYDETAILREGION = "EnergyDetailRegion";
        public const string SCADADETAILREGION  = "ScadaDetailRegion";

        public const string SHELLVIEW = "shellView";
        public const string SHELLHOMEVIEW = "HomeView";
        public const string SHELLHOMEMENU = "HomeMenu";
        public const string SHELLINFOVIEW = "InfoView";
        /// <summary>
        /// SHELLINFOMENU has the same value as SHELLHOMEMENU, so any lookup or comparison by string
        /// cannot tell the two apart, and a switch listing both as case labels will not compile.
        /// </summary>
        public const string SHELLINFOMENU = "HomeMenu";

        public const string SCADAHISTVIEW = "ScadaHistView";
        public const string SCADALISTVIEW = "ScadaListView";
        public const string SCADAGRAPHVIEW = "ScadaGraphView";
        public const string SCADASCREENVIEW = "ScadaScreenView";
        public const string SCADASCREENCONFIG = "ScadaScreenConfig";
        public const string SCADASCREENDETAILS = "ScadaScreenDetails";

        public const string SCADADESIGNER = "ScadaDesigner";

        public const string SERVICEVIEW = "ServicesAdmin";

        public const string ACTIONSVIEW = "Actions";
        public const string ACTIONLINESVIEW = "ActionLines";

        public const string CHECKVIEW = "CheckRepair";

        public const string BASEDATACONFIGVIEW = "BaseDataConfigView";
        public const string BASEDATAPORTVIEW = "SerialPortsView";
        public const string BASEDATALOGVIEW = "LogItemsView";

        public const string ENERGYOVERVIEW = "EnergyView";
        public const string ENERGYSELECTIONGROUPVIEW = "CostCenterView";
        public const string ENERGYSELECTIONGROUPSOURCEVIEW = "CostSourceView";
        public const string ENERGYREPORTVIEW = "EnergyManagementReportView";
        
        public const string PQOVERVIEW = "PowerQualityView";
        public const string PQHISTVIEW = "HistoricalView";
        public const string PQEVENTSVIEW = "EventsView";
        public const string PQREPORTVIEW = "PowerQualityReportView";
        public const string PQIMPEXPVIEW = "ImportExportView";

        public const string REPORTVIEW = "ReportViewer";
        public const string REPORTDESIGNER = "ReportDesigner";

        public const string SCHEDJOBMAINTENANCE = "JobsView";

        /// <summary>
        /// Several source and power-quality values such as "OverView" or "HistoricalView" carry no
        /// area prefix, so only the constant name shows their area.
        /// </summary>
        public const string SOURCESOVERVIEW = "OverView";
        public const string SOURCESGROUPVIEW = "GroupView";
        public const string SOURCESSOURCEVIEW = "SourceView";
        public const string SOURCESLISTVIEW = "ListView";
        public const string SOURCESGRAPHVIEW = "GraphView";
        public const string SOURCESPRINTVIEW = "SourcePrint";
        public const string SOURCESDEVICEWIZARD = "DeviceWizard";
    }
}
