using Microsoft.Practices.Unity;

namespace DraraLix.Shell
{
    /// <summary>
    /// The client's container, set by the bootstrapper before the shell is created.
    /// </summary>
    public static class UnityHelpers
    {
        public static IUnityContainer DratavioShell { get; set; }
    }
}
