/*
 * Mutable event data for a message box. It holds auto-retry, retry and cancel flags and an
 * exception in internal fields, plus public Title, Message and Detail fields. AutoRetry and
 * Exception have no setters, so only assembly code that writes _autoRetry or _exception fills
 * them.
 */
using System;

namespace DraraLix.Resources.Classes
{
    internal sealed class MessageBoxEventArgs : EventArgs
    {
        internal bool _autoRetry;
        internal bool _retry;
        internal bool _cancel;
        internal Exception _exception;
        public string Title;
        public string Message;
        public string Detail;

        public MessageBoxEventArgs()
        {
        }

        /// <summary>
        /// Static, so the ShowDetail and ShowTimer instance properties read and write one shared
        /// value. Both start true, and setting either on one instance changes it for every
        /// instance.
        /// </summary>
        internal static bool _showDetail = true;
        internal static bool _showTimer = true;

        public bool AutoRetry
        {
            get { return _autoRetry; }
        }

        public bool Retry
        {
            get { return _retry; }
            set { _retry = value; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public Exception Exception
        {
            get { return _exception; }
        }

        public bool ShowDetail
        {
            get { return _showDetail; }
            set { _showDetail = value; }
        }

        public bool ShowTimer
        {
            get { return _showTimer; }
            set { _showTimer = value; }
        }
    }
}
