using DraraLix.Scada.Resources;

namespace DraraLix.Scada
{
    /// <summary>
    /// The history screens' texts, read from the module's strings.
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// The numbers in these names are not in the keys: RefreshInterval1 to RefreshInterval600
        /// read RefreshTimerItem1 to RefreshTimerItem7 in that order, so reordering those items
        /// changes which label goes with which interval.
        /// </summary>
        public static string RefreshInterval1 { get { return ModuleStrings.RefreshTimerItem1; } }
        public static string RefreshInterval5 { get { return ModuleStrings.RefreshTimerItem2; } }
        public static string RefreshInterval10 { get { return ModuleStrings.RefreshTimerItem3; } }
        public static string RefreshInterval30 { get { return ModuleStrings.RefreshTimerItem4; } }
        public static string RefreshInterval60 { get { return ModuleStrings.RefreshTimerItem5; } }
        public static string RefreshInterval300 { get { return ModuleStrings.RefreshTimerItem6; } }
        public static string RefreshInterval600 { get { return ModuleStrings.RefreshTimerItem7; } }
        /// <summary>
        /// LimitLabel and setLimitsLabel read the same key; the high limit reads toolbarLimit1 and
        /// the low limit toolbarLimit2.
        /// </summary>
        public static string LimitLabel { get { return ModuleStrings.toolbarLimits; } }
        public static string setLimitsLabel { get { return ModuleStrings.toolbarLimits; } }
        public static string setHighLimitLabel { get { return ModuleStrings.toolbarLimit1; } }
        public static string setLowLimitLabel { get { return ModuleStrings.toolbarLimit2; } }
        public static string SetLimitLabel { get { return ModuleStrings.messageSetLimit; } }
        public static string LineGraphLabel { get { return ModuleStrings.toolbarLineGraph; } }
        public static string ColumnGraphLabel { get { return ModuleStrings.toolbarColumnGraph; } }
        public static string ScatterGraphLabel { get { return ModuleStrings.toolbarScatterGraph; } }
        public static string SplineGraphLabel { get { return ModuleStrings.toolbarSplineGraph; } }
        public static string StepLineGraphLabel { get { return ModuleStrings.toolbarSteplineGraph; } }
        public static string GraphTypesLabel { get { return ModuleStrings.toolbarGraphType; } }
        /// <summary>
        /// Both comment labels share one key, so editing that text changes both.
        /// </summary>
        public static string addCommentLabel { get { return ModuleStrings.toolbarAddComment; } }
        public static string otherAddCommentLabel { get { return ModuleStrings.toolbarAddComment; } }
        public static string printScreenshotLabel { get { return ModuleStrings.toolbarPrint; } }
        public static string saveScreenshotLabel { get { return ModuleStrings.toolbarScreenshot; } }
        public static string lbSavePicture { get { return ModuleStrings.messageSaveScreenshot; } }
        /// <summary>
        /// SaveSelection and lbSaveSelection share one key.
        /// </summary>
        public static string SaveSelection { get { return ModuleStrings.toolbarSaveSelection; } }
        public static string lbSaveSelection { get { return ModuleStrings.toolbarSaveSelection; } }
        public static string lbDeleteSelection { get { return ModuleStrings.toolbarDeleteSelection; } }
        public static string SelectionName { get { return ModuleStrings.messagePleaseEnterNameForSelection; } }
        public static string askToDeleteSelectionGroup { get { return ModuleStrings.questionMessageSelectionGroupDelete; } }
        public static string askToOverwriteSelectionGroup { get { return ModuleStrings.questionMessageSelectionAlreadyExists; } }
        public static string lbHistory { get { return ModuleStrings.screenHistoryListTitle; } }
        public static string lbConfirm { get { return ModuleStrings.questionTitleContinue; } }
        public static string mainToolbarExportToExcel { get { return ModuleStrings.buttonExportToExcelContent; } }
        /// <summary>
        /// Both of these return the loading-data title.
        /// </summary>
        public static string msgExGettingData { get { return ModuleStrings.messageTitleLoadingData; } }
        public static string msgExLoadingData { get { return ModuleStrings.messageTitleLoadingData; } }
        public static string Opslaan_Toevoegen_Wijzigen { get { return ModuleStrings.buttonSaveContent; } }
        /// <summary>
        /// The last three are fixed English constants and do not follow the culture.
        /// </summary>
        public const string GraphAxisLabel = "Axis";
        public const string lbSelectChannels = "Select channels";
        public const string msgSheet1Name = "Sheet1";
    }
}
