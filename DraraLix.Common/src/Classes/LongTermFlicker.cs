namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Long-term flicker (Plt) part of the report for the three phases: measured minimum, mean and
    /// maximum, the share of 2-hour values over the limit, the share of values present, and the
    /// verdict per phase.
    /// </summary>
    public class LongTermFlicker
    {
        public double MinU1 { get; set; }
        public double AvgU1 { get; set; }
        public double MaxU1 { get; set; }
        public double MinU2 { get; set; }
        public double AvgU2 { get; set; }
        public double MaxU2 { get; set; }
        public double MinU3 { get; set; }
        public double AvgU3 { get; set; }
        public double MaxU3 { get; set; }
        public double NotSatisfiedU1 { get; set; }
        public double NotSatisfiedU2 { get; set; }
        public double NotSatisfiedU3 { get; set; }
        public double AvailableU1 { get; set; }
        public double AvailableU2 { get; set; }
        public double AvailableU3 { get; set; }
        public Verdict AvailabilityStateU1 { get; set; }
        public Verdict AvailabilityStateU2 { get; set; }
        public Verdict AvailabilityStateU3 { get; set; }
    }
}
