// Stand-in for Infragistics 13.2's Excel CellFillPattern.
namespace Infragistics.Documents.Excel
{
    public class CellFillPattern
    {
        public CellFillPattern(WorkbookColorInfo backgroundColorInfo, WorkbookColorInfo patternColorInfo, FillPatternStyle patternStyle)
        {
            BackgroundColorInfo = backgroundColorInfo;
            PatternColorInfo = patternColorInfo;
            PatternStyle = patternStyle;
        }

        public WorkbookColorInfo BackgroundColorInfo { get; private set; }

        public WorkbookColorInfo PatternColorInfo { get; private set; }

        public FillPatternStyle PatternStyle { get; private set; }
    }
}
