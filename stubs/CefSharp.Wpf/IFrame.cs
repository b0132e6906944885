// Stand-in for CefSharp's IFrame: a browser frame that can show a page given as text.
namespace CefSharp
{
    public interface IFrame
    {
        void LoadStringForUrl(string html, string url);
    }
}
