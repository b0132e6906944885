/*
 * Event data recording whether an operation succeeded and the exception it produced, if any. The
 * constructor sets both values, and read-only properties expose them.
 */
using System;

namespace Support
{
    internal sealed class ResultEventArgs : EventArgs
    {
        internal bool succeeded;

        internal Exception error;

        public ResultEventArgs(bool IsValid, Exception Exception)
        {
            succeeded = IsValid;
            error = Exception;
        }

        public bool Succeeded
        {
            get
            {
                return succeeded;
            }
        }

        public Exception Error
        {
            get
            {
                return error;
            }
        }
    }
}
