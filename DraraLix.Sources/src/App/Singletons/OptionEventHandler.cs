namespace App.Singletons
{
    /// <summary>Handler of an option chosen on the connection form.</summary>
    internal delegate void OptionEventHandler(object sender, OperationResultEventArgs e);
}
