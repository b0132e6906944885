/*
 * Declares five internal delegate signatures, each taking an object sender and its own event-args
 * type, for use as event handler types.
 */
namespace App.Markers
{
	internal delegate void KeyChanged(object sender, OperationEventArgs e);

	internal delegate void QueryReceived(object sender, RequestErrorEventArgs e);

	internal delegate void WriteCompleted(object sender, CompletionEventArgs e);

	internal delegate void AlertRaised(object sender, DetailedEventArgs e);

	internal delegate void AbortRequested(object sender, ProcessErrorEventArgs e);
}
