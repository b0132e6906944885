// Stand-in for CefSharp.Wpf's IWpfWebBrowser: the browser control's interface.
using System;

namespace CefSharp.Wpf
{
    public interface IWpfWebBrowser
    {
        string Address { get; set; }

        bool IsLoading { get; }

        event EventHandler<CefSharp.LoadErrorEventArgs> LoadError;
    }
}
