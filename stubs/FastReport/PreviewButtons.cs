// Stand-in for FastReport .NET's FastReport.PreviewButtons: the preview toolbar's buttons.
using System;

namespace FastReport
{
    [Flags]
    public enum PreviewButtons
    {
        None = 0,
        Print = 1,
        Save = 4,
        Email = 8,
        Find = 16,
        Zoom = 32,
        PageSetup = 128,
        Watermark = 512,
        Navigator = 1024
    }
}
