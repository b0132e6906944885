// Stand-in for FastReport .NET's FastReport.PreviewSettings: the preview window's icon and title.
using System.Drawing;

namespace FastReport
{
    public class PreviewSettings
    {
        public Icon Icon { get; set; }

        public string Text { get; set; }
    }
}
