namespace DraraLix.PowerQuality.Helpers
{
    /// <summary>
    /// The power quality report templates: the template's name in the Reports table, and the names
    /// under which the report's objects and data set are registered with it.
    /// </summary>
    public static class Reports_Documents_VoltageDipSag
    {
        public const string ReportName = "VoltageDipSag";
        public const string ObjectName = "Observations";
        public const string DataSetName = "VoltageDipSwell";
    }

    public static class Reports_Documents_Observations
    {
        public const string ReportName = "Observations";
        public const string ObjectName = "Observations";
        public const string DataSetName = "Observations";
    }

    public static class Reports_Documents_ProtectionDevices
    {
        public const string ReportName = "ProtectionDevices";
        public const string ObjectName = "Observations";
        public const string DataSetName = "ProtectionDevices";
    }
}
