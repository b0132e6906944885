using DraraLix.Common.BaseClasses;

namespace DraraLix.BaseData
{
    /// <summary>
    /// The names this module's views are registered under and navigated to, as <see cref="StringConst"/>
    /// names them. The groups view is the one the Sources module registers.
    /// </summary>
    public static class ModuleViews
    {
        public const string BASEDATA_CONFIGURATIONS = StringConst.BASEDATACONFIGVIEW;
        public const string BASEDATA_SERIALPORTS = StringConst.BASEDATAPORTVIEW;
        public const string BASEDATA_LOGITEMS = StringConst.BASEDATALOGVIEW;
        public const string BASEDATA_GROUPS = StringConst.SOURCESGROUPVIEW;
    }
}
