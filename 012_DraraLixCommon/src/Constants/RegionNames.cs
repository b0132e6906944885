namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names of the regions the shell's window declares (Shell.xaml): the main region that the modules
    /// navigate, and the dock region the shell's tools menu fills.
    /// </summary>
    public static class RegionNames
    {
        public const string MainRegion = BaseClasses.StringConst.MAINREGION;
        public const string DockRegion = "DockRegion";
    }
}
