/*
 * Event data for a connection failure. The constructor stores an auto-retry flag and the exception
 * once, and both are read back through properties that have no setters.
 */
using System;
using System.Windows.Forms;


namespace DraraLix.Resources.Classes
{
    internal sealed class ConnectionErrorEventArgs : EventArgs
    {
        bool _AutoRetry;
        Exception _Exception;

        public bool AutoRetry
        {
            get { return _AutoRetry; }
        }

        public Exception Exception
        {
            get { return _Exception; }
        }

        public ConnectionErrorEventArgs(bool blnAutoRetry, Exception objException)
        {
            _AutoRetry = blnAutoRetry;
            _Exception = objException;
        }
    }
}
