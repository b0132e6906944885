/*
 * Event data that reports whether an operation succeeded and which exception, if any, it raised.
 * The values are set through the constructor and read through getter-only properties.
 */
using System;
using System.Windows;

namespace App.Markers
{
    internal sealed class CompletionEventArgs : EventArgs
    {
        internal bool success;
        internal Exception error;

        public CompletionEventArgs(bool success, Exception error)
        {
            this.success = success;
            this.error = error;
        }

        public bool Success => success;

        public Exception Error => error;

    }
}
