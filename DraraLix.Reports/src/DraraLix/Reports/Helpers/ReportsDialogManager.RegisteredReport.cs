using DraraLix.Common.Helpers;
using FastReport;

namespace DraraLix.Reports.Helpers
{
    public partial class ReportsDialogManager
    {
        /// <summary>
        /// Loads the stored report template by its title and version from the Reports table (the newest
        /// version when none is given), or null when there is none. A stored report carries one version
        /// string: the preview passes it as the date-to value, the designer as the date-from value.
        /// </summary>
        public static Report GetRegisteredReport(string reportFile, string reportDateFrom, string reportDateTo)
        {
            return ReportHelper.LoadReport(reportFile, string.IsNullOrEmpty(reportDateFrom) ? reportDateTo : reportDateFrom);
        }
    }
}
