/*
 * Two enumerations that label a log entry by area and by level.
 */
namespace DraraLix.DataLayer.DataClasses
{
    #region Enumerations

    /// <summary>
    /// LogCategory.
    /// </summary>    
    public enum LogCategory
    {
        System = 1,
        Communication = 2,
        Database = 3,
        Other = 4
    }

    /// <summary>
    /// LogLevel.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Levels grow with detail, from FatalError 1 to Debug 9, and leave gaps, so a cast of 5
        /// gives an unnamed level.
        /// </summary>
        FatalError = 1,
        Warning = 4,
        Info = 7,
        Debug = 9
    }

    #endregion
}
