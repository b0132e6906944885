namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// Texts of the check and repair screen.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Fixed texts compiled into the assembly, not read from a resx, so they do not follow the
        /// UI culture.
        /// </summary>
        internal const string LoadingDataFailed = "Loading the data failed";
        internal const string DataSelectionFailed = "Selecting the data failed";
        internal const string RecoveryFailed = "The recovery failed";
        internal const string RecoveryFailedDOOVIsaved = "The recovery could not be saved";
        internal const string TimeSpanFromAndToAlreadyExists = "A planned recovery already covers part of this period.";
        internal const string ConfirmDelete = "Do you want to delete the selected planned recoveries?";
        internal const string TitlePleaseVerify = "Please verify";
    }
}
