using System;
using System.Data;
using System.Linq;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Shell
{
    /// <summary>
    /// The report list as a data set for the report viewer and designer.
    /// </summary>
    internal static class DataSetHelper
    {
        /// <summary>
        /// One table named tableName with the reports (all of them, or those edited between the dates);
        /// a failure leaves its message in errorMessage and gives null.
        /// </summary>
        internal static DataSet GetAllReportsDetails(DateTime startDate, DateTime endDate, string tableName, bool allReports, ref string errorMessage)
        {
            try
            {
                DataTable table = new DataTable(tableName);
                table.Columns.Add("Id", typeof(Guid));
                table.Columns.Add("Title", typeof(string));
                table.Columns.Add("Description", typeof(string));
                table.Columns.Add("Version", typeof(string));
                table.Columns.Add("LastEditor", typeof(string));
                table.Columns.Add("LastEditDate", typeof(DateTime));
                using (DraraLixDbContext context = new DraraLixDbContext())
                {
                    foreach (var report in context.Reports.Where(r => allReports || (r.LastEditDate >= startDate && r.LastEditDate <= endDate)).ToList())
                        table.Rows.Add(report.Id, report.Title, report.Description, report.Version, report.LastEditor, report.LastEditDate);
                }
                DataSet dataSet = new DataSet();
                dataSet.Tables.Add(table);
                return dataSet;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return null;
            }
        }
    }
}
