// Stand-in for FastReport .NET's FastReport.ReportSettings: progress and performance display while preparing.
namespace FastReport
{
    public class ReportSettings
    {
        public bool ShowPerformance { get; set; }

        public bool ShowProgress { get; set; }
    }
}
