namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// The job group of scheduled reports and the job-data keys the Schedule view adds; the keys
    /// are the ones ReportJob reads.
    /// </summary>
    public static class GlobalConstants
    {
        public const string JobGroupName = "jobs";
        public const string MailRecipients = "Recipients";
        public const string UseDateDifference = "UseDateDifference";
    }
}
