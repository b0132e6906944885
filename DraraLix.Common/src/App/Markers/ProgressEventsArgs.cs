/*
 * Two EventArgs types carry the outcome of an operation: OperationEventArgs holds a validity flag,
 * an error, retry and display flags and title, message and footer text, while
 * RequestErrorEventArgs pairs an HttpWebRequest with an exception.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace App.Markers
{
    internal sealed class OperationEventArgs : EventArgs
    {
        /// <summary>
        /// isValid and error have no public setter, so only code inside this assembly can mark the
        /// result valid or attach an error; they start as false and null.
        /// </summary>
        internal bool isValid = false;
        internal bool showErrors = false;
        internal bool retryRequested = false;
        internal Exception error = null;
        public string Title;
        public string Message;
        public string Footer;
        /// <summary>
        /// Static, so one value is shared by every OperationEventArgs instance; both flags start
        /// true.
        /// </summary>
        internal static bool ShowWarnings = true;
        internal static bool ShowInfo = true;

        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
        }

        public bool ShowErrors
        {
            get
            {
                return this.showErrors;
            }
            set
            {
                this.showErrors = value;
            }
        }

        public bool RetryRequested
        {
            get
            {
                return this.retryRequested;
            }
            set
            {
                this.retryRequested = value;
            }
        }

        public Exception Error
        {
            get
            {
                return this.error;
            }
        }

        /// <summary>
        /// Reads and writes the static ShowWarnings flag, so setting it through one instance
        /// changes it for all instances, including ones already created; ShowInfo2 works the same
        /// way on ShowInfo.
        /// </summary>
        public bool ShowWarnings2
        {
            get
            {
                return ShowWarnings;
            }
            set
            {
                ShowWarnings = value;
            }
        }

        public bool ShowInfo2
        {
            get
            {
                return ShowInfo;
            }
            set
            {
                ShowInfo = value;
            }
        }
    }

    internal sealed class RequestErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Outside the assembly Request and Error are read-only, but these internal fields can
        /// still be reassigned within it after construction.
        /// </summary>
        internal System.Net.HttpWebRequest request;
        internal Exception error;

        internal RequestErrorEventArgs(System.Net.HttpWebRequest request, Exception error)
        {
            this.request = request;
            this.error = error;
        }

        public System.Net.HttpWebRequest Request
        {
            get
            {
                return this.request;
            }
        }

        public Exception Error
        {
            get
            {
                return this.error;
            }
        }
    }
}
