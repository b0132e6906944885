// Stand-in for Infragistics' Excel CellFillPattern: a pattern fill of two colours.
namespace Infragistics.Documents.Excel
{
    public class CellFillPattern : CellFill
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
