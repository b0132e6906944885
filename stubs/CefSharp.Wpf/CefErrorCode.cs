// Stand-in for CefSharp's CefErrorCode (the values the callers name).
namespace CefSharp
{
    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3
    }
}
