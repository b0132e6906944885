namespace DraraLix.Actions.ViewModels
{
    /// <summary>
    /// Values the actions screen writes: the name of a new action and the origin of the commands it
    /// queues for the service.
    /// </summary>
    internal static class Constants
    {
        internal const string NewAction = "New action";
        internal const string PutGet = "PutGet";
    }
}
