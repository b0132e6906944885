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

        /// <summary>The runtime's body, where the SCADA module shows its screens (its main region).</summary>
        public const string BodyRegion = StringConst.MAINREGION;

        /// <summary>The runtime's region beside the body for a module's side menu.</summary>
        public const string MenuRegion = "MenuRegion";
    }
}
