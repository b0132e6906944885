using DraraLix.Common.BaseClasses;

namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names of the shell's regions, as <see cref="StringConst"/> gives them.
    /// </summary>
    public static class RegionNames
    {
        public const string MainRegion = StringConst.MAINREGION;
    }
}
