/*
 * Event arguments that pair an HttpWebRequest with the Exception it raised, if any, exposed
 * through get-only properties.
 */
namespace Support
{
    using System;

    internal sealed class RequestEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are internal, so code in this assembly can change them after construction
        /// even though the properties have no setters.
        /// </summary>
        internal System.Net.HttpWebRequest request;
        internal Exception error;

        internal RequestEventArgs(System.Net.HttpWebRequest request, Exception exception)
        {
            this.request = request;
            this.error = exception;
        }

        public System.Net.HttpWebRequest Request
        {
            get { return this.request; }
        }

        public Exception Error
        {
            get { return this.error; }
        }
    }
}
