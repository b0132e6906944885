using System;


namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Status: Argument(s)
    /// </summary>
    internal sealed class StatusEventArgs : EventArgs
    { // Class  ---------------

        /// <summary>
        /// The success flag and error are set together; callers should check Error even if
        /// IsSuccessful is false.
        /// </summary>
        internal bool isSuccessful;
        internal System.Exception error;

        /// <summary>
        /// Constructor
        /// </summary>		
        public StatusEventArgs(bool isSuccessful, System.Exception error)
        { // Constructor -------
            this.isSuccessful = isSuccessful;
            // A null error means no exception was captured.
            this.error = error;
        } // -----------------

        /// <summary>
        /// Gets The Success State
        /// </summary>	
        public bool IsSuccessful
        { // Property ------------
            get { return isSuccessful; }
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
