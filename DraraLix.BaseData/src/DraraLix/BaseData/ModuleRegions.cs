using DraraLix.Common.BaseClasses;

namespace DraraLix.BaseData
{
    /// <summary>
    /// The region the base-data views are shown in: the shell's main region, which their OK and Cancel
    /// leave for the start view.
    /// </summary>
    public static class ModuleRegions
    {
        public const string WORKSPACE_REGION = StringConst.MAINREGION;
    }
}
