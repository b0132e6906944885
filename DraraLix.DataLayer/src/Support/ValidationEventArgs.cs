/*
 * Passes a dictionary of validation errors keyed by name, together with an exception, to event
 * handlers. Both values are set at construction and are read-only afterwards.
 */
using System;
using System.Collections.Generic;

namespace Support
{
    /// <summary>
    /// Event arguments carrying validation errors by name and the exception raised
    /// </summary>
    internal sealed class ValidationEventArgs : EventArgs
    {
        internal Dictionary<string, string> _errors;
        internal Exception _exception;

        /// <summary>
        /// Keeps the dictionary reference it is given. Neither argument is checked, so either may
        /// be null.
        /// </summary>
        internal ValidationEventArgs(Dictionary<string, string> errors, Exception exception)
        {
            _errors = errors;
            _exception = exception;
        }

        public Dictionary<string, string> Errors
        {
            get
            {
                return _errors;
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
