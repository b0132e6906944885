namespace DraraLix.Resources.Classes
{
    /// <summary>
    /// An action that AppContextMessageBox can carry (its firstAction and secondAction fields). Nothing in the
    /// assembly sets or reads one, so it has no members.
    /// </summary>
    internal sealed class MessageBoxAction
    {
    }
}
