namespace DraraLix.Runtime.Constants
{
    /// <summary>
    /// Fixed texts of the runtime's window: its product name and the title of a load error.
    /// </summary>
    internal static class Constants
    {
        public const string SmartLab = "DraraLix Runtime";
        public const string SmartLabUserGuide = "DraraLix Runtime";
        public const string ErrorLoading = "Error while loading data";
    }
}
