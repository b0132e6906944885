/*
 * Event data for reporting an outcome. Succeeded and Error are read-only to outside code and can
 * only be set through the internal fields. Handlers can set Retry and Skip to steer the caller.
 */
using System;

namespace App.Core
{
    internal sealed class StatusEventArgs : EventArgs
    {
        internal bool SucceededValue;
        internal bool RetryValue;
        internal bool SkipValue;
        internal Exception ErrorValue;
        public string Title;
        public string Message;
        public string Detail;

        /// <summary>
        /// These two flags are static, so setting ShowDetails or ShowWarnings on any instance
        /// changes the value for every existing and future instance; both start as true.
        /// </summary>
        internal static bool ShowDetailsValue = true;
        internal static bool ShowWarningsValue = true;

        public bool Succeeded
        {
            get { return SucceededValue; }
        }
        public bool Retry
        {
            get { return RetryValue; }
            set { RetryValue = value; }
        }
        public bool Skip
        {
            get { return SkipValue; }
            set { SkipValue = value; }
        }
        public Exception Error
        {
            get { return ErrorValue; }
        }
        public bool ShowDetails
        {
            get { return ShowDetailsValue; }
            set { ShowDetailsValue = value; }
        }
        public bool ShowWarnings
        {
            get { return ShowWarningsValue; }
            set { ShowWarningsValue = value; }
        }
    }
}
