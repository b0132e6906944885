using System;
using System.Net;


namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Web Request: Argument(s)
    /// </summary>
    internal sealed class WebRequestEventArgs : EventArgs
    { // Class  ---------------

        /// <summary>
        /// The request and error are stored only through the constructor; the properties give
        /// read-only access.
        /// </summary>
        internal HttpWebRequest request;
        internal System.Exception error;

        /// <summary>
        /// Constructor
        /// </summary>		
        internal WebRequestEventArgs(HttpWebRequest request, System.Exception error)
        { // Constructor -------
            this.request = request;
            // The error may be null when the request completed without an exception.
            this.error = error;
        } // -----------------

        /// <summary>
        /// Gets The Request
        /// </summary>	
        public HttpWebRequest Request
        { // Property ------------
            get { return request; }
        } // -------------------

        /// <summary>
        /// Gets The Exception (If Any)
        /// </summary>	
        public System.Exception Error
        { // Property ------------
            get { return error; }
        } // -------------------
    }// -------------------End Class

} // --------------End Namespace
