namespace DraraLix.Scheduling.Jobs.JobTypes
{
    /// <summary>
    /// The report job's trace and log texts (DashboardResource.resx beside this file).
    /// </summary>
    public class DashboardResource
    {
        /// <summary>
        /// Created on first read of ResourceManager, without a lock, so concurrent first reads can
        /// each create a manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Internal constructor: all members are static and other assemblies cannot create
        /// instances.
        /// </summary>
        internal DashboardResource()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("DraraLix.Scheduling.Jobs.JobTypes.DashboardResource", typeof(DashboardResource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this stays null, lookups use the thread's current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string ReportJob_Execute_Start
        {
            // GetString returns null when the key is absent from the culture and its fallbacks.
            get { return ResourceManager.GetString("ReportJob_Execute_Start", resourceCulture); }
        }

        public static string ReportJob_Execute_Done
        {
            get { return ResourceManager.GetString("ReportJob_Execute_Done", resourceCulture); }
        }

        public static string Job_Execute_FailureException1
        {
            get { return ResourceManager.GetString("Job_Execute_FailureException1", resourceCulture); }
        }

        public static string TraceExceptionMessage
        {
            get { return ResourceManager.GetString("TraceExceptionMessage", resourceCulture); }
        }

        public static string ReportJob_ExportReport_Start
        {
            get { return ResourceManager.GetString("ReportJob_ExportReport_Start", resourceCulture); }
        }

        public static string SchedulerReport
        {
            get { return ResourceManager.GetString("SchedulerReport", resourceCulture); }
        }

        public static string Scheduling_ExportReport_2
        {
            get { return ResourceManager.GetString("Scheduling_ExportReport_2", resourceCulture); }
        }

        /// <summary>
        /// This key and ReportJob_ExportReport_Fail differ only in case; lookups are case-sensitive
        /// unless IgnoreCase is set, so each reads its own entry.
        /// </summary>
        public static string ReportJob_ExportReport_fail
        {
            get { return ResourceManager.GetString("ReportJob_ExportReport_fail", resourceCulture); }
        }

        public static string ReportJob_ExportReport_Fail
        {
            get { return ResourceManager.GetString("ReportJob_ExportReport_Fail", resourceCulture); }
        }

        public static string Scheduling_ExportReport_3
        {
            get { return ResourceManager.GetString("Scheduling_ExportReport_3", resourceCulture); }
        }

        public static string ReportJob_ExportReport_OK
        {
            get { return ResourceManager.GetString("ReportJob_ExportReport_OK", resourceCulture); }
        }

        public static string Scheduling_ExportReport_5
        {
            get { return ResourceManager.GetString("Scheduling_ExportReport_5", resourceCulture); }
        }

        public static string TraceExportFailed
        {
            get { return ResourceManager.GetString("TraceExportFailed", resourceCulture); }
        }

        public static string ReportJob_SendEmail_Start
        {
            get { return ResourceManager.GetString("ReportJob_SendEmail_Start", resourceCulture); }
        }

        public static string ReportJob_SendEmail_Done
        {
            get { return ResourceManager.GetString("ReportJob_SendEmail_Done", resourceCulture); }
        }

        public static string ReportJob_SendEmail_Failure1
        {
            get { return ResourceManager.GetString("ReportJob_SendEmail_Failure1", resourceCulture); }
        }
    }
}
