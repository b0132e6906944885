/*
 * Event data that pairs an HttpWebRequest with the exception tied to it. Both are set once in the
 * constructor and exposed through read-only properties.
 */
using System;
using System.Net;

namespace App.Core
{
    [Serializable()]
    internal sealed class RequestFailedEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are internal, so code inside the assembly can still overwrite what the
        /// read-only properties return.
        /// </summary>
        internal HttpWebRequest RequestValue;
        internal Exception ErrorValue;

        internal RequestFailedEventArgs(HttpWebRequest connect, Exception ex)
        {
            RequestValue = connect;
            ErrorValue = ex;
        }

        public HttpWebRequest Request
        {
            get { return RequestValue; }
        }
        public Exception Error
        {
            get { return ErrorValue; }
        }
    }
}
