namespace Singletons
{
    /// <summary>
    /// The error-report form's notification callbacks.
    /// </summary>
    internal delegate void NotifyHandler(object sender, OperationEventArgs e);
}
