/*
 * Event data that carries an operation's outcome: success, cancel and retry flags, an error, and
 * version, location and detail strings.
 */
using System;

namespace Support;

internal sealed class StatusEventArgs : EventArgs
{
    internal bool succeeded;

    /// <summary>
    /// Read-only from outside, but set through the internal field.
    /// </summary>
    public bool Succeeded => succeeded;

    internal bool cancelled;

    public bool Cancelled
    {
        get
        {
            return cancelled;
        }
        set
        {
            cancelled = value;
        }
    }

    internal bool retry;

    public bool Retry
    {
        get
        {
            return retry;
        }
        set
        {
            retry = value;
        }
    }

    internal Exception error;

    public Exception Error => error;

    /// <summary>
    /// This is static, so setting PromptOnError through any instance changes it for every instance.
    /// </summary>
    internal static bool promptOnError = true;

    public bool PromptOnError
    {
        get
        {
            return promptOnError;
        }
        set
        {
            promptOnError = value;
        }
    }

    /// <summary>
    /// Also static and shared, and it defaults to true until some instance sets it.
    /// </summary>
    internal static bool autoClose = true;

    public bool AutoClose
    {
        get
        {
            return autoClose;
        }
        set
        {
            autoClose = value;
        }
    }

    /// <summary>
    /// Plain public fields that stay null until assigned.
    /// </summary>
    public string LatestVersion;

    public string Location;

    public string Details;
}
