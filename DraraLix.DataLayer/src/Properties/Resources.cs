namespace DraraLix.DataLayer.Properties
{
    /// <summary>
    /// The SQL scripts of the InitialCreate and UnitsAndReportsSchema migrations. The resource file
    /// that held them is not part of the source, so every script reads as empty.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Each CF_IMPORT script goes through String.Format with one argument, the column type
        /// picked per database: "numeric" by default, "decimal" for MySql, "number" for Oracle. A
        /// script may use only {0} for it, and literal braces must be doubled, or String.Format
        /// throws FormatException during Up.
        /// </summary>
        internal static string CF_IMPORT_FLAT_REPORTS { get { return string.Empty; } }
        internal static string CF_IMPORT_REPORT_ATTACHMENTS { get { return string.Empty; } }
        internal static string CF_IMPORT_UNIT_MEASUREMENTS { get { return string.Empty; } }
        internal static string CF_IMPORT_UNIT_REPORTS { get { return string.Empty; } }
        internal static string InitialCreate__CreateStoredProcedures__1 { get { return string.Empty; } }
        internal static string InitialCreate__CreateStoredProcedures__2 { get { return string.Empty; } }
        internal static string InitialCreate__CreateStoredProcedures__3 { get { return string.Empty; } }
        /// <summary>
        /// Members sort by name, so __10 to __14 sit before __2; their place in this list says
        /// nothing about the order they run in.
        /// </summary>
        internal static string InitialCreate__InsertParameters__MySql__1 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__10 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__11 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__12 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__13 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__14 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__2 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__3 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__4 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__5 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__6 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__7 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__8 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__MySql__9 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__1 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__10 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__11 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__12 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__13 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__14 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__2 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__3 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__4 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__5 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__6 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__7 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__8 { get { return string.Empty; } }
        internal static string InitialCreate__InsertParameters__SqlServer__9 { get { return string.Empty; } }
        /// <summary>
        /// Down runs the SP_IMPORT scripts as given, with no String.Format. Braces here need no
        /// doubling, unlike the CF_IMPORT scripts. Down runs the three report scripts before the
        /// three unit scripts.
        /// </summary>
        internal static string SP_IMPORT_FLAT_REPORTS { get { return string.Empty; } }
        internal static string SP_IMPORT_REPORT_ATTACHMENTS { get { return string.Empty; } }
        internal static string SP_IMPORT_UNIT_GROUPS { get { return string.Empty; } }
        internal static string SP_IMPORT_UNIT_GROUP_COMPUTATIONS { get { return string.Empty; } }
        internal static string SP_IMPORT_UNIT_MEASUREMENTS { get { return string.Empty; } }
        internal static string SP_IMPORT_UNIT_REPORTS { get { return string.Empty; } }
        /// <summary>
        /// Up uses this as the body of INSERT_REPORTS and declares its two parameters, ReportName
        /// as a string and Timestamp as a DateTime. Renaming either parameter there means changing
        /// this body to match.
        /// </summary>
        internal static string SP_INSERT_REPORTS { get { return string.Empty; } }
    }
}

namespace DraraLix.DataLayer.Helper
{
    /// <summary>
    /// The SQL scripts of DraraLixObjects_Update2. They are not part of the source, so every script
    /// reads as empty.
    /// </summary>
    internal static class SqlUpdateTableHelper
    {
        internal static string Up_UpdateMasterProviderBic { get { return string.Empty; } }
        internal static string Up_UpdateMasterProviderBic_MySql { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_CallArchived { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_CallList { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_CampaignStatistics { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_Channel { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_CollectorStatistics { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_MasterMapper_Channel_CostCentre { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_MasterUniPortal { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_Motif { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_MotifStats { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_Notice { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_NoticeDetail { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_NoticeHistory { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_Resident { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_ToDoList { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_TransfertStatistics { get { return string.Empty; } }
        internal static string Up_UpdateUnitData_Up { get { return string.Empty; } }
    }
}
