using System.Collections.Generic;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Reports.Helpers
{
    public static class ReportListExtensions
    {
        /// <summary>
        /// Puts the report in place of the list's report with the same Id; a report not in the list is left out.
        /// </summary>
        public static void ReplaceInList(this List<Report> reports, Report report)
        {
            int index = reports.FindIndex(r => r.Id == report.Id);
            if (index >= 0)
            {
                reports[index] = report;
            }
        }
    }
}
