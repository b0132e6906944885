/*
 * Event data reporting whether an operation succeeded and the exception, if any; both values are
 * set by the constructor and exposed through read-only properties.
 */
using System;

namespace App
{
    internal sealed class OperationResultEventArgs : EventArgs
    {
        internal bool succeeded;
        internal Exception error;

        public OperationResultEventArgs(bool succeeded, Exception error)
        {
            this.succeeded = succeeded;
            this.error = error;
        }

        public bool Succeeded
        {
            get { return succeeded; }
        }

        public Exception Error
        {
            get { return error; }
        }
    }
}
