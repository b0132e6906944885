namespace App.Core
{
	/// <summary>
	/// Handler type of the form's two result handlers; it receives the operation's result.
	/// </summary>
	internal delegate void OperationEventHandler(object sender, OperationEventArgs e);
}
