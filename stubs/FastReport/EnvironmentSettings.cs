// Stand-in for FastReport .NET's FastReport.EnvironmentSettings: the designer, preview, e-mail and report
// settings a form drops on itself; it holds them.
using System.ComponentModel;

namespace FastReport
{
    public class EnvironmentSettings : Component
    {
        public Design.DesignerSettings DesignerSettings { get; set; }

        public Export.Email.EmailSettings EmailSettings { get; set; }

        public PreviewSettings PreviewSettings { get; set; }

        public ReportSettings ReportSettings { get; set; }

        public Utils.UIStyle UIStyle { get; set; }
    }
}
