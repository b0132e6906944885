namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Supply voltage unbalance part of the report: measured minimum, mean and maximum, the share
    /// of 10-minute values over the limit, the share of values present, and the verdict.
    /// </summary>
    public class VoltageImbalance
    {
        public double MinValue { get; set; }
        public double AvgValue { get; set; }
        public double MaxValue { get; set; }
        public double NoOfNotSatisfied { get; set; }
        public double EstimateNotSatisfied { get; set; }
        public Verdict DataAvailabilityState { get; set; }
    }
}
