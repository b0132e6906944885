namespace DraraLix.Runtime.Constants
{
    /// <summary>
    /// Texts of the errors the runtime's view model publishes; {0} is the menu item's name.
    /// </summary>
    internal static class MessageEvents
    {
        public const string MenuFailedToBeUpdatedWithSource = "The menu has no item '{0}' to take the module's entry.";
    }
}
