// Stand-in for FastReport .NET's FastReport.Utils.UIStyle: the look of its windows and controls.
namespace FastReport.Utils
{
    public enum UIStyle
    {
        Office2003,
        Office2007Silver
    }
}
