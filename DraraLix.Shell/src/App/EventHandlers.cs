namespace App
{
    internal delegate void LicenseCheckEventHandler(object sender, LicenseCheckEventArgs e);

    internal delegate void WebRequestErrorEventHandler(object sender, WebRequestErrorEventArgs e);

    internal delegate void OperationResultEventHandler(object sender, OperationResultEventArgs e);

    internal delegate void FailureEventHandler(object sender, FailureEventArgs e);

    internal delegate void ProcessExceptionEventHandler(object sender, ProcessExceptionEventArgs e);
}
