/*
 * Defines two shared helper types. StatusEventArgs carries a job's run state, failure and display
 * texts for event handlers, along with process-wide switches for file and console logging. Labels
 * holds fourteen texts, each fetched once through StringLookup.iv when the class is first used.
 */
using System;

namespace Core
{
    internal sealed class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// Finished and Failure can only be read through IsFinished and Error, so they change only
        /// through direct field writes from inside the assembly.
        /// </summary>
        internal bool Finished;
        internal bool Running;
        internal bool Paused;
        internal Exception Failure;
        /// <summary>
        /// These two flags are static, so setting LogToFile or LogToConsole on any instance changes
        /// the setting for every instance; both start true.
        /// </summary>
        internal static bool LogToFileEnabled = true;
        internal static bool LogToConsoleEnabled = true;
        public string MessageText;
        public string DetailText;
        public string TitleText;

        public bool IsFinished
        {
            get
            {
                return this.Finished;
            }
        }

        public bool IsRunning
        {
            get
            {
                return this.Running;
            }
            set
            {
                this.Running = value;
            }
        }

        public bool IsPaused
        {
            get
            {
                return this.Paused;
            }
            set
            {
                this.Paused = value;
            }
        }

        public Exception Error
        {
            get
            {
                return this.Failure;
            }
        }

        public bool LogToFile
        {
            get
            {
                return LogToFileEnabled;
            }
            set
            {
                LogToFileEnabled = value;
            }
        }

        public bool LogToConsole
        {
            get
            {
                return LogToConsoleEnabled;
            }
            set
            {
                LogToConsoleEnabled = value;
            }
        }
    }

    internal sealed class Labels
    {
        /// <summary>
        /// Each label is resolved once during the type's static initialization, so later reads
        /// return the same string without another lookup.
        /// </summary>
        internal static string LabelText01 = StringLookup.iv(6866);
        internal static string LabelText02 = StringLookup.iv(6998);
        internal static string LabelText03 = StringLookup.iv(7067);
        internal static string LabelText04 = StringLookup.iv(7349);
        internal static string LabelText05 = StringLookup.iv(7380);
        internal static string LabelText06 = StringLookup.iv(7439);
        internal static string LabelText07 = StringLookup.iv(7510);
        internal static string LabelText08 = StringLookup.iv(6131);
        internal static string LabelText09 = StringLookup.iv(7523);
        internal static string LabelText10 = StringLookup.iv(7534);
        internal static string LabelText11 = StringLookup.iv(7597);
        internal static string LabelText12 = StringLookup.iv(7670);
        internal static string LabelText13 = StringLookup.iv(7679);
        internal static string LabelText14 = StringLookup.iv(7740);
    }
}
