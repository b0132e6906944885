/*
 * Event data that pairs a string-to-string details dictionary with an exception. The constructor
 * stores the caller's dictionary reference as is, so later changes to that dictionary show through
 * Details.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace App.Markers
{

    internal sealed class DetailedEventArgs : EventArgs
    {
        internal Dictionary<string, string> details;
        internal Exception error;

        internal DetailedEventArgs(Dictionary<string, string> details, Exception error)
        {
            this.details = details;
            this.error = error;
        }

        public Dictionary<string, string> Details => details;

        public Exception Error => error;

    }
}
