namespace DraraLix.DataLayer.DataClasses
{
    #region Enumerations
    
    /// <summary>
    /// PqdifImportInterval.
    /// </summary>
    public enum PqdifImportInterval
    {
        /// <summary>
        /// Intervals are in milliseconds; for example OneHour = 3,600,000 = 60 × 60 × 1000. None
        /// (0) means no periodic import.
        /// </summary>
        None = 0,
        FiveMinutes = 300000,
        OneHour = 3600000,
        ThreeHour = 10800000,
        TwentyFourHour = 86400000
    }

    /// <summary>
    /// PqdifRetrieval.
    /// </summary>
    public enum PqdifRetrieval
    {
        None = 0,
        Webservice = 1,
        Ftp = 2,
        Http = 3,
        /// <summary>Files put in place by hand (device files with the protocol "MAN").</summary>
        Manual = 4
    }

    /// <summary>
    /// PqdifStorage.
    /// </summary>
    public enum PqdifStorage
    {
        /// <summary>
        /// NoStorage is 0, so a default-initialized value means nothing is stored.
        /// </summary>
        NoStorage = 0,
        Disk = 1,
        Database = 2
    }

    #endregion
}
