// Stand-in for Infragistics 13.2's Excel WorkbookThemeColorType.
namespace Infragistics.Documents.Excel
{
    public enum WorkbookThemeColorType { Light1, Dark1, Light2, Dark2, Accent1, Accent2, Accent3, Accent4, Accent5, Accent6, Hyperlink, FollowedHyperlink }
}
