/*
 * Event arguments for a status update, carrying completion, retry and stop flags, a failure and
 * three text fields; handlers may set the retry and stop flags to answer the raiser.
 */
namespace Support
{
    using System;

    internal sealed class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// IsCompleted and Failure have no setters, so only code in this assembly can set them,
        /// through these internal fields.
        /// </summary>
        internal bool isCompleted;
        internal bool shouldRetry;
        internal bool shouldStop;
        internal Exception failure;
        public string Title;
        public string Message;
        public string Details;
        /// <summary>
        /// These are static, so the EnableLogging and EnableNotifications setters on any one
        /// instance change the value seen by every instance.
        /// </summary>
        internal static bool enableLogging = true;
        internal static bool enableNotifications = true;

        public bool IsCompleted
        {
            get { return this.isCompleted; }
        }

        public bool ShouldRetry
        {
            get { return this.shouldRetry; }
            set { this.shouldRetry = value; }
        }

        public bool ShouldStop
        {
            get { return this.shouldStop; }
            set { this.shouldStop = value; }
        }

        public Exception Failure
        {
            get { return this.failure; }
        }

        public bool EnableLogging
        {
            get { return enableLogging; }
            set { enableLogging = value; }
        }

        public bool EnableNotifications
        {
            get { return enableNotifications; }
            set { enableNotifications = value; }
        }
    }
}
