/*
 * The origin of data, with None (0) as the default.
 */
namespace DraraLix.DataLayer.Helpers
{
    #region Enumerations

    /// <summary>
    /// DataSourceType.
    /// </summary>
    public enum DataSourceType
    {
        None = 0,
        Measure = 1,
        Manual = 2,
        Simulate = 3,
        Benchmark = 4,
        Debug = 5
    }

    #endregion
}
