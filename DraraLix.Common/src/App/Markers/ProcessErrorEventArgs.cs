using System;

namespace App.Markers
{
    /// <summary>
    /// Carries the exception of a failed run for the AbortRequested delegate, set once at
    /// construction.
    /// </summary>
    internal sealed class ProcessErrorEventArgs : EventArgs
    {
        internal Exception error;

        internal ProcessErrorEventArgs(Exception error)
        {
            this.error = error;
        }

        public Exception Error => error;
    }
}
