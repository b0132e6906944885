namespace Support
{
    using System;

    internal sealed class StatusEventArgs : EventArgs
    {
        internal bool IsCompleted;
        internal bool ShouldRetry;
        internal bool ShouldStop;
        internal Exception Failure;
        public string Title;
        public string Message;
        public string Details;
        internal static bool EnableLogging = true;
        internal static bool EnableNotifications = true;

        public bool IsCompleted2
        {
            get { return this.IsCompleted; }
        }

        public bool ShouldRetry2
        {
            get { return this.ShouldRetry; }
            set { this.ShouldRetry = value; }
        }

        public bool ShouldStop2
        {
            get { return this.ShouldStop; }
            set { this.ShouldStop = value; }
        }

        public Exception Failure2
        {
            get { return this.Failure; }
        }

        public bool EnableLogging2
        {
            get { return EnableLogging; }
            set { EnableLogging = value; }
        }

        public bool EnableNotifications2
        {
            get { return EnableNotifications; }
            set { EnableNotifications = value; }
        }
    }
}
