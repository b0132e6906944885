/*
 * Declares five internal delegate types that follow the sender-plus-arguments event pattern, each
 * taking its own event-arguments type as the second parameter.
 */
namespace Support
{
    internal delegate void StatusEventHandler(object sender, StatusEventArgs e);
    internal delegate void WebRequestFailedEventHandler(object sender, WebRequestFailedEventArgs e);
    internal delegate void ResultEventHandler(object sender, ResultEventArgs e);
    internal delegate void ErrorReportEventHandler(object sender, ErrorReportEventArgs e);
    internal delegate void ProcessEventHandler(object sender, ProcessEventArgs e);
}
