// Stand-in for CefSharp's LoadErrorEventArgs: a page that failed to load, in the frame it was loaded into.
using System;

namespace CefSharp
{
    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
        {
            Frame = frame;
            ErrorCode = errorCode;
            ErrorText = errorText;
            FailedUrl = failedUrl;
        }

        public IFrame Frame { get; private set; }

        public CefErrorCode ErrorCode { get; private set; }

        public string ErrorText { get; private set; }

        public string FailedUrl { get; private set; }
    }
}
