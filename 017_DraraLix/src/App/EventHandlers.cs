namespace App
{
    /// <summary>
    /// Handler names do not follow their argument types, so subscribe by the argument type each one
    /// carries.
    /// </summary>
    internal delegate void ProgressEventHandler(object sender, LicenseCheckEventArgs e);

    internal delegate void StatusEventHandler(object sender, WebRequestErrorEventArgs e);

    internal delegate void ErrorEventHandler(object sender, OperationResultEventArgs e);

    internal delegate void ResultEventHandler(object sender, FailureEventArgs e);

    internal delegate void NotifyEventHandler(object sender, ProcessExceptionEventArgs e);
}
