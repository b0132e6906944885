/*
 * Event data that pairs a failed HttpWebRequest with its exception, so a handler can inspect the
 * request. The constructor is internal, so only code in this assembly can create one.
 */
using System;
using System.Net;

namespace Support
{
    internal sealed class WebRequestFailedEventArgs : EventArgs
    {
        internal HttpWebRequest request;

        internal Exception error;

        internal WebRequestFailedEventArgs(HttpWebRequest Request, Exception Exception)
        {
            request = Request;
            error = Exception;
        }

        public HttpWebRequest Request
        {
            get
            {
                return request;
            }
        }

        public Exception Error
        {
            get
            {
                return error;
            }
        }
    }
}
