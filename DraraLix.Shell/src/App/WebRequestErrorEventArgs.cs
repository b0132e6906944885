/*
 * Event data that pairs an HttpWebRequest with the exception raised for it; only code in this
 * assembly can construct it, and both values are exposed read-only.
 */
using System;
using System.Net;

namespace App
{
    internal sealed class WebRequestErrorEventArgs : EventArgs
    {
        internal HttpWebRequest request;
        internal Exception error;

        internal WebRequestErrorEventArgs(HttpWebRequest request, Exception error)
        {
            this.request = request;
            this.error = error;
        }

        public HttpWebRequest Request
        {
            get { return request; }
        }

        public Exception Error
        {
            get { return error; }
        }
    }
}
