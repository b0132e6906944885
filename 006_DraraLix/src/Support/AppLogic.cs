namespace Support
{
    /// <summary>
    /// Delegate names do not match their argument types; this one carries StatusEventArgs.
    /// </summary>
    internal delegate void ValueChangedHandler(object sender, StatusEventArgs e);
    /// <summary>
    /// StateChangedHandler carries WebRequestFailedEventArgs, not a state-change payload.
    /// </summary>
    internal delegate void StateChangedHandler(object sender, WebRequestFailedEventArgs e);
    internal delegate void ItemAddedHandler(object sender, ResultEventArgs e);
    internal delegate void ItemRemovedHandler(object sender, ErrorReportEventArgs e);
    internal delegate void ErrorRaisedHandler(object sender, ProcessEventArgs e);
}
