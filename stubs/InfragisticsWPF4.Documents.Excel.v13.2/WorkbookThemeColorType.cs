// Stand-in for Infragistics' Excel WorkbookThemeColorType.
namespace Infragistics.Documents.Excel
{
    public enum WorkbookThemeColorType
    {
        Light1,
        Dark1,
        Light2,
        Dark2
    }
}
