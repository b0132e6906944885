namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Lower and upper bounds, with their tolerances, of the profile and limit rows the EN 50160
    /// report gets for each section that is not built.
    /// </summary>
    public class ReportLimits
    {
        public double ParameterTrendLower { get; set; }
        public double ParameterTrendUpper { get; set; }
        public double ParameterTrendLowerTolerance { get; set; }
        public double ParameterTrendUpperTolerance { get; set; }
        public double AggregatedMeasurementLower { get; set; }
        public double AggregatedMeasurementUpper { get; set; }
        public double AggregatedMeasurementLowerTolerance { get; set; }
        public double AggregatedMeasurementUpperTolerance { get; set; }
        public double AmplitudeRiseLower { get; set; }
        public double AmplitudeRiseUpper { get; set; }
        public double AmplitudeRiseLowerTolerance { get; set; }
        public double AmplitudeRiseUpperTolerance { get; set; }
        public double AmplitudeDipLower { get; set; }
        public double AmplitudeDipUpper { get; set; }
        public double AmplitudeDipLowerTolerance { get; set; }
        public double AmplitudeDipUpperTolerance { get; set; }
        public double InterruptionLower { get; set; }
        public double InterruptionUpper { get; set; }
        public double InterruptionLowerTolerance { get; set; }
        public double InterruptionUpperTolerance { get; set; }
    }
}

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// The scales of the three phases, in percent; the first value of each counts.
    /// </summary>
    public class En50160Settings
    {
        public System.Collections.Generic.List<float> ScalesL1 { get; set; }
        public System.Collections.Generic.List<float> ScalesL2 { get; set; }
        public System.Collections.Generic.List<float> ScalesL3 { get; set; }
    }
}
