namespace DraraLix.DataLayer.BLL
{
    /// <summary>
    /// The login view model the runtime's window keeps framed (with menu and toolbar columns) in its
    /// layout check; the runtime has no such screen, so its window always opens full screen.
    /// </summary>
    internal sealed class LoginViewModel
    {
    }
}
