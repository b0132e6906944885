/*
 * Lists the chart kinds a graph can take; a default value is None.
 */
namespace DraraLix.DataLayer.Helpers
{
    public enum GraphType
    {
        None = 0,
        Column = 1,
        Line = 2,
        Scatter = 3,
        Spline = 4,
        StepLine = 5,
        Area = 6
    }
}
