/*
 * Carries a process and an exception to event handlers, plus a flag that starts true and that a
 * handler may set to false. The internal fields are the storage, and the public properties read
 * them.
 */
using System;

namespace App.Core
{
    internal sealed class ProcessEventArgs : EventArgs
    {
        #region Field Declaration

        internal System.Diagnostics.Process TargetProcess;
        internal Exception Failure;
        internal bool Proceed = true;
        #endregion
        #region Constructors
        internal ProcessEventArgs(System.Diagnostics.Process proc, Exception exception)
        {
            TargetProcess = proc;
            Failure = exception;
        }
        #endregion
        #region Properties
        public System.Diagnostics.Process Process { get { return TargetProcess; } }
        public Exception Error { get { return Failure; } }
        public bool ShouldProceed { get { return Proceed; } set { Proceed = value; } }
        #endregion
    }
}
