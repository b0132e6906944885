using System;

namespace Support
{
    /// <summary>
    /// Event arguments carrying whether an operation succeeded and the exception it raised
    /// </summary>
    internal sealed class CompletionEventArgs : EventArgs
    {
        /// <summary>
        /// The fields are internal, so code in the same assembly can change them after
        /// construction. The properties only read them.
        /// </summary>
        internal bool _succeeded;
        internal Exception _exception;

        /// <summary>
        /// exception may be null, for example when the operation succeeded.
        /// </summary>
        public CompletionEventArgs(bool succeeded, Exception exception)
        {
            _succeeded = succeeded;
            _exception = exception;
        }

        public bool Succeeded
        {
            get
            {
                return _succeeded;
            }
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }
}
