// Stand-in for CefSharp.Wpf's ChromiumWebBrowser, a Chromium renderer: a plain control that keeps the address
// it is sent to; it loads and draws nothing, so it is never loading.
using System;
using System.Windows.Controls;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWpfWebBrowser
    {
        public string Address { get; set; }

        public bool IsLoading { get { return false; } }

        public event EventHandler<LoadErrorEventArgs> LoadError;
    }
}
