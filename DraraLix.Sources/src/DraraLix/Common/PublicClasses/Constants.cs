using DraraLix.Common.BaseClasses;

namespace DraraLix.Common.PublicClasses
{
    /// <summary>Names and labels the sources module's views and history share.</summary>
    public static class Constants
    {
        public const string TagId = "Tag";
        public const string TagIdEcl = "ECL address";
        /// <summary>The key of a channel grid's active column.</summary>
        public const string Active = "Active";
        public const string HttpString = "http";
        /// <summary>The report template (Reports table) of the source list.</summary>
        public const string Report_Sources_Print = "SourcesPrint";
        public const string General_Title = "Sources";
        public const string ReportJobGroup = "Reports";
        public const string REGION_HOST = StringConst.MAINREGION;
        public const string REPORT_ACTION_PRINT = "print";
        public const string REPORT_ACTION_EXPORT = "export";
    }
}
