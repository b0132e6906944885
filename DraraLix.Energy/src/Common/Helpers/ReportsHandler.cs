/*
 * Each Print method decodes the Base64 tag list through TagList and passes it, with the period and
 * options, to the matching DataBuilder call, then returns that call's DataSet. The error message
 * comes back through DataBuilder's out parameter, so whatever the caller passed in is replaced.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// Builds the data of the energy reports for their print preview (DataBuilder). The tag list comes
    /// Base64-encoded (Tools.String2Base64) as "A, B "; the reports' queries take it as a list of quoted tags.
    /// </summary>
    internal static class ReportsHandler
    {
        internal static DataSet PrintEnergyConsumptionReport(string selectionGroupId, DateTime start, DateTime end, string taglist, ref string errorMesg)
        {
            return DataBuilder.EnergyConsumptionData(selectionGroupId, start, end, TagList(taglist), out errorMesg);
        }

        internal static DataSet PrintEnergyCountersReport(string selectionGroupId, DateTime start, DateTime end, string taglist, ref string errorMesg)
        {
            return DataBuilder.EnergyCountersData(selectionGroupId, start, end, TagList(taglist), out errorMesg);
        }

        internal static DataSet PrintRecordedValuesGraphsReport(DateTime start, DateTime end, string taglist, bool compressData, ref string errorMesg)
        {
            return DataBuilder.RecordedValuesGraphsData(start, end, TagList(taglist), compressData, out errorMesg);
        }

        internal static DataSet PrintLoadProfileGraphsReport(DateTime start, DateTime end, string taglist, bool compressData, ref string errorMesg)
        {
            return DataBuilder.LoadProfileData(start, end, TagList(taglist), compressData, out errorMesg);
        }

        internal static string TagList(string taglist)
        {
            // Throws FormatException when the text is not valid Base64.
            string tags = Encoding.UTF8.GetString(Convert.FromBase64String(taglist));
            // Example: "A, B " splits into "A" and " B ", which trim to A and B and come back as
            // 'A', 'B'. Empty parts, as in "A,,B", are dropped, a quote inside a tag is doubled
            // (O'N becomes 'O''N'), and an empty list yields an empty string.
            return string.Join(", ", tags.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).Select(t => "'" + t.Replace("'", "''") + "'"));
        }
    }
}
