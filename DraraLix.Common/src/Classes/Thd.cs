namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Total harmonic distortion of the voltage for the three phases: measured minimum, mean and
    /// maximum, the share of 10-minute values over the limit and of values present, and the
    /// verdict per phase.
    /// </summary>
    public class Thd
    {
        public double ThdU1Min { get; set; }
        public double ThdU1Avg { get; set; }
        public double ThdU1Max { get; set; }
        public double ThdU2Min { get; set; }
        public double ThdU2Avg { get; set; }
        public double ThdU2Max { get; set; }
        public double ThdU3Min { get; set; }
        public double ThdU3Avg { get; set; }
        public double ThdU3Max { get; set; }
        public double DayLimitExceedL1 { get; set; }
        public double DayLimitExceedL2 { get; set; }
        public double DayLimitExceedL3 { get; set; }
        public double Day95PerThdU1 { get; set; }
        public double Day95PerThdU2 { get; set; }
        public double Day95PerThdU3 { get; set; }
        public Verdict DayEvalL1 { get; set; }
        public Verdict DayEvalL2 { get; set; }
        public Verdict DayEvalL3 { get; set; }
    }
}
