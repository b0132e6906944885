/*
 * Carries the outcome of a license check as event data: whether it was checked, valid and
 * retryable, any error, and the key, owner and expiry strings.
 */
using System;

namespace App
{
    internal sealed class LicenseCheckEventArgs : EventArgs
    {
        internal bool isValid;
        internal bool isChecked;
        internal bool isRetryable;
        internal Exception error;
        public string LicenseKey;
        public string LicenseOwner;
        public string LicenseExpiry;

        /// <summary>
        /// These two flags are static, so the ShowWarnings and ShowMessages properties below read
        /// and write one value shared by every instance, and both start as true.
        /// </summary>
        internal static bool showWarnings = true;
        internal static bool showMessages = true;

        public bool IsValid
        {
            get { return isValid; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool IsRetryable
        {
            get { return isRetryable; }
            set { isRetryable = value; }
        }

        public Exception Error
        {
            get { return error; }
        }

        public bool ShowWarnings
        {
            get { return showWarnings; }
            set { showWarnings = value; }
        }

        public bool ShowMessages
        {
            get { return showMessages; }
            set { showMessages = value; }
        }
    }
}
