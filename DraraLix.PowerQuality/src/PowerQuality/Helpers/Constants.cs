using DraraLix.Common.BaseClasses;
using DraraLix.PowerQuality.Resources;

namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Names and texts of the power quality module: its region, menu headers, log texts and the
    /// keys of a scheduled report job (as the scheduling part's ReportJob reads them).
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// A const takes only a compile-time constant, so StringConst.MAINREGION is a const too,
        /// and its value is fixed into this assembly when it builds.
        /// </summary>
        public const string PowerQualityNavigationRegion = StringConst.MAINREGION;

        /// <summary>
        /// These read ModuleStrings on every access, unlike the consts, so each call follows the
        /// resource culture current at that moment.
        /// </summary>
        public static string PowerQuality { get { return ModuleStrings.menuPowerQuality; } }
        public static string Historical { get { return ModuleStrings.menuCyclicData; } }
        public static string Reports { get { return ModuleStrings.menuReports; } }
        public static string PowerQualityEvents { get { return ModuleStrings.menuEvents; } }
        public static string ImportExport { get { return ModuleStrings.menuDataImExport; } }
        public static string PrintPowerQualityUsage { get { return ModuleStrings.menuPrint; } }

        public const string OkFailed = "Power Quality: saving on OK failed";
        public const string SaveFailed = "Power Quality: saving failed";
        public const string CancelFailed = "Power Quality: cancel failed";
        public const string LoadDataFailed = "Power Quality: loading the sources failed";
        public const string NoneFound = "Power Quality: nothing found for this source";

        /// <summary>
        /// Public consts are copied into every assembly that uses them when that assembly builds,
        /// so a changed value reaches it only after it is rebuilt.
        /// </summary>
        public const string ParameterStart = "startDateTime";
        public const string ParameterEnd = "endDateTime";

        /// <summary>
        /// {0} is a composite-format placeholder for one value.
        /// </summary>
        public const string ReportJobName = "PowerQualityReport_{0}";
        public const string ReportJobGroupName = "PowerQualityReports";
        public const string KeyReportName = "JobType";
        public const string KeyReportBuildDataName = "BuildDataFunction";
        public const string KeyReportDataSetName = "DataSetName";
        public const string KeyReportObjectName = "ObjectName";
        public const string KeyTimePeriodSelection = "TimePeriodSelection";
        public const string KeyReportFileName = "FileName";
        /// <summary>
        /// The stored key is the text, "StartDate" here and "EndDate" below, not the member name.
        /// Renaming the member leaves stored job data alone; changing the text does not.
        /// </summary>
        public const string KeyReportPeriodInDays = "StartDate";
        public const string KeyEndDateInDays = "EndDate";
        public const string KeyStartingTime = "StartTime";
        public const string KeyEndingTime = "EndTime";
        public const string KeyCurrentTime = "ScheduleDate";
        public const string KeyReportParameters = "Parameters";
        public const string KeyReportFilter = "Filter";
        public const string KeySourceId = "SourceId";
        public const string KeyReportSelection1 = "ReportSelection1";
        public const string KeyReportSelection2 = "ReportSelection2";
        public const string KeyReportSelection3 = "ReportSelection3";
        public const string KeyReportSelection4 = "ReportSelection4";
        public const string KeyReportSelection5 = "ReportSelection5";
        public const string KeyReportSelection6 = "ReportSelection6";
        public const string KeyReportSelection7 = "ReportSelection7";
        public const string KeyReportSelection8 = "ReportSelection8";
        public const string KeyReportSelection9 = "ReportSelection9";
        // ReportJob (009) reads the whole selection as JSON under this key.
        public const string KeyUserSelection = "UserSelection";
    }
}
