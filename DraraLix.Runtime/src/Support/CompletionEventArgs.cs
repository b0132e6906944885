/*
 * Carries the outcome of a finished operation to event handlers: a success flag and an exception,
 * both stored by the constructor and read through Succeeded and Error.
 */
using System;


namespace Support
{
    internal sealed class CompletionEventArgs : EventArgs
    {
        #region ------------------------     Fields     -------------------------

        /// <summary>
        /// Internal and writable, so code in this assembly can change them after construction; the
        /// properties return whatever they hold when read.
        /// </summary>
        internal bool SucceededFlag;
        internal Exception ErrorValue;
        #endregion ================== Fields ============================

        #region ------------------------     Method     -------------------------

        ///<summary>
        ///   Constructor
        ///</summary>
        public CompletionEventArgs (bool succeeded, Exception exc)
        {
            SucceededFlag = succeeded;
            ErrorValue = exc;
        }

        #endregion ================== Method ============================

        #region ------------------------     Properties     -------------------------

        public bool Succeeded
        {
            get { return SucceededFlag; }
        }

        /// <summary>
        /// Not checked against Succeeded; the constructor stores whatever exception it is given,
        /// null included.
        /// </summary>
        public Exception Error 
        {
            get { return ErrorValue; } 
        }
        #endregion ================== Properties ============================

    }
}
