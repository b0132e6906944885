using System;
using System.Diagnostics;


namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Process: Argument(s)
    /// </summary>
    internal sealed class ProcessEventArgs : EventArgs
    { // Class  ---------------

        /// <summary>
        /// The process instance is held by reference, and its lifetime stays with whoever created
        /// it.
        /// </summary>
        internal System.Diagnostics.Process process;
        internal System.Exception error;
        /// <summary>
        /// IsTerminated defaults to true; a handler has to set it to false to mark the process as
        /// still running.
        /// </summary>
        internal bool isTerminated = true;

        /// <summary>
        /// Constructor
        /// </summary>		
        internal ProcessEventArgs(System.Diagnostics.Process process, System.Exception error)
        { // Constructor -------
            this.process = process;
            // Error is null when the process action raised no exception.
            this.error = error;
        } // -----------------

        /// <summary>
        /// Gets The Process
        /// </summary>	
        public System.Diagnostics.Process Process
        { // Property ------------
            get { return process; }
        } // -------------------

        /// <summary>
        /// Gets The Exception (If Any)
        /// </summary>	
        public System.Exception Error
        { // Property ------------
            get { return error; }
        } // -------------------

        /// <summary>
        /// Gets/Sets The Terminated State
        /// </summary>	
        public bool IsTerminated
        { // Property ------------
            get { return isTerminated; }

            set { isTerminated = value; }
        } // -------------------
    }// -------------------End Class

} // --------------End Namespace
