namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// The names of the services screen's bound properties, as PropertyChanged reports them.
    /// </summary>
    internal static class ServiceViewModelPropertyNames
    {
        /// <summary>
        /// Each value must equal its property's name exactly; a mismatch makes PropertyChanged
        /// reach no binding, and no error is raised.
        /// </summary>
        internal const string StatusDataCollectionService = "StatusDataCollectionService";
        internal const string StatusSchedulerService = "StatusSchedulerService";
        internal const string UserNameDataCollectionService = "UserNameDataCollectionService";
        /// <summary>
        /// Only the name travels in PropertyChangedEventArgs; the password itself stays in the
        /// property.
        /// </summary>
        internal const string PasswordDataCollectionService = "PasswordDataCollectionService";
        internal const string StartupModeDataCollectionService = "StartupModeDataCollectionService";
        internal const string UserNameSchedulerService = "UserNameSchedulerService";
        internal const string PasswordSchedulerService = "PasswordSchedulerService";
        internal const string StartupModeSchedulerService = "StartupModeSchedulerService";
        internal const string RefreshStatus = "RefreshStatus";
        internal const string StartupModes = "StartupModes";
        internal const string DataCollectServiceControlEnabled = "DataCollectServiceControlEnabled";
        internal const string SchedulerServiceControlEnabled = "SchedulerServiceControlEnabled";
    }
}
