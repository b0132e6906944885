/*
 * Carries an operation's outcome: success, retry and cancel flags, an exception, and host, port
 * and device names held as strings. Succeeded and Error have only getters, so outside this
 * assembly they keep whatever internal code set, while ShouldRetry and Cancelled can be changed by
 * any handler.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using System;

namespace App.Singletons
{
    internal sealed class OperationResultEventArgs : EventArgs
    {
        internal bool succeeded;

        internal bool shouldRetry;

        internal bool cancelled;

        internal Exception error;

        public string hostName;

        public string portNumber;

        public string deviceName;

        /// <summary>
        /// These are static, so LogEnabled and TraceEnabled below read and write one value shared
        /// by every instance. Switching one off through any event switches it off for all.
        /// </summary>
        internal static bool logEnabled = true;
        internal static bool traceEnabled = true;

        public bool Succeeded {
            get {
                return this.succeeded;
            }
        }

        public bool ShouldRetry {
            get {
                return this.shouldRetry;
            }
            set {
                this.shouldRetry = value;
            }
        }

        public bool Cancelled {
            get {
                return this.cancelled;
            }
            set {
                this.cancelled = value;
            }
        }

        /// <summary>
        /// Levert het en/of het laatste foutbericht terug.
        /// </summary>
        public Exception Error {
            get {
                return this.error;
            }
        }

        public bool LogEnabled {
            get {
                return logEnabled;
            }
            set {
                logEnabled = value;
            }
        }

        public bool TraceEnabled {
            get {
                return traceEnabled;
            }
            set {
                traceEnabled = value;
            }
        }
    }
}
