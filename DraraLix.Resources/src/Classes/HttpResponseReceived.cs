/*
 * Event data that pairs an HttpWebRequest with an exception. Its constructor is internal, so only
 * this assembly can create it, and both values are read through properties that have no setters.
 */
using System;
using System.Net;

namespace DraraLix.Resources.Classes
{
    internal sealed class HttpResponseReceived : EventArgs
    {
        HttpWebRequest _httpWebRequest;
        Exception _exception;

        
        internal HttpResponseReceived(HttpWebRequest httpWebRequest, Exception exception)
        {
            _httpWebRequest = httpWebRequest;
            _exception = exception;
        }

        public HttpWebRequest HttpWebRequest
        {
            get
            {
                return _httpWebRequest;
            }
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }

}
