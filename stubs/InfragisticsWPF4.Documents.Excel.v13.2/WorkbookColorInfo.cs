// Stand-in for Infragistics' Excel WorkbookColorInfo: a theme colour.
namespace Infragistics.Documents.Excel
{
    public class WorkbookColorInfo
    {
        public WorkbookColorInfo(WorkbookThemeColorType themeColorType)
        {
            ThemeColorType = themeColorType;
        }

        public WorkbookThemeColorType ThemeColorType { get; private set; }
    }
}
