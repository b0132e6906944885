using System;
using System.Diagnostics.CodeAnalysis;


namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Operation State: Argument(s)
    /// </summary>
    internal sealed class OperationEventArgs : EventArgs
    { // Class  ---------------

        // ***********************************************************************
        // Operation Completion State
        // ***********************************************************************
        internal bool isComplete;
        /// <summary>
        /// showWarnings and showErrors are static, so setting ShowWarnings or ShowErrors on any
        /// instance changes it for every instance. Both start as true.
        /// </summary>
        internal static bool showWarnings = true;

        // ***********************************************************************
        // Retry Requested
        // ***********************************************************************
        internal bool isRetryRequested;

        // ***********************************************************************
        // Handled State
        // ***********************************************************************
        internal bool isHandled;

        // ***********************************************************************
        // Operation Exception (If Any): System.Exception
        // ***********************************************************************
        internal System.Exception error;

        // ***********************************************************************
        // Show Errors State
        // ***********************************************************************
        internal static bool showErrors = true;

        // ***********************************************************************
        // Message Text(s)
        // ***********************************************************************
        public string caption;
        /// <summary>
        /// Caption, message text and details are public fields without validation; they may be
        /// null.
        /// </summary>
        public string messageText;
        public string details;

        /// <summary>
        /// Constructor
        /// </summary>		
        public OperationEventArgs()
        { // Constructor -------
        } // -----------------

        #region // ***************************************************************
        #region // Accessor -- Public

        /// <summary>
        /// Gets The Completion State
        /// </summary>	
        /// <returns></returns> 
        public bool IsComplete
        { // Property ------------
            // IsComplete is read-only here; only code inside the assembly can set isComplete.
            get { return isComplete; }
        } // -------------------

        /// <summary>
        /// Gets/Sets The Retry Request State
        /// </summary>	
        /// <returns></returns> 
        public bool RetryRequested
        { // Property ------------
            // RetryRequested is settable so a handler can ask the raiser to try the operation
            // again.
            get { return isRetryRequested; }

            set { isRetryRequested = value; }

        } // -------------------

        /// <summary>
        /// Gets/Sets The Handled State
        /// </summary>	
        /// <returns></returns> 
        public bool Handled
        { // Property ------------
            // Handled lets a handler mark the event as dealt with; the raiser decides what to do
            // with it.
            get { return isHandled; }

            set { isHandled = value; }

        } // -------------------		

        /// <summary>
        /// Gets The Operation Exception (If Any)
        /// </summary>	
        /// <returns></returns> 
        public System.Exception Error
        { // Property ------------
            // Error is null when no exception was recorded.
            get { return error; }
        } // -------------------         

        /// <summary>
        /// Gets/Sets The Show Warnings State
        /// </summary>	
        /// <returns></returns> 
        public bool ShowWarnings
        { // Property ------------
            get { return showWarnings; }

            // This setter writes a static field and so affects every OperationEventArgs.
            set { showWarnings = value; }

        } // -------------------					

        /// <summary>
        /// Gets/Sets The Show Errors State
        /// </summary>	
        /// <returns></returns> 
        public bool ShowErrors
        { // Property ------------
            get { return showErrors; }

            // Like ShowWarnings, this setter changes the shared static flag.
            set { showErrors = value; }
        } // -------------------          

        #endregion // --------------------------------------------------------------
        #endregion // --------------------------------------------------------------
    }// -------------------End Class

} // --------------End Namespace
