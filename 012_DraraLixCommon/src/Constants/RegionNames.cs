using DraraLix.Common.BaseClasses;

namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names of the shell's regions, as <see cref="StringConst"/> gives them.
    /// </summary>
    public static class RegionNames
    {
        public const string MainRegion = StringConst.MAINREGION;

        /// <summary>The region beside the main region that the shell's tools menu fills.</summary>
        public const string DockRegion = "DockRegion";
    }
}
