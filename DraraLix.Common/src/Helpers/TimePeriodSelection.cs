namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// The numeric values are what view models store in their int TimePeriodSelection properties,
    /// so reordering changes saved choices.
    /// </summary>
    public enum TimePeriodSelection
    {
        LastWeek = 0,
        LastMonth = 1,
        LastQuarter = 2,
        LastYear = 3,
        /// <summary>
        /// Custom is the one choice that leaves the start and end to the user.
        /// </summary>
        Custom = 4,
        /// <summary>
        /// A scheduled report's window: StartDate/EndDate day offsets from the run day at StartTime/EndTime.
        /// </summary>
        DayStartTime_MinStart_To_MaxEnd = 5
    }
}
