using Microsoft.Practices.Unity;

namespace App
{
    /// <summary>
    /// The lifetime of the energy view model: one instance in the container, so the shell reads the menu
    /// of the instance the module built at start-up.
    /// </summary>
    internal static class StaticHolder44
    {
        internal static object aik()
        {
            return new ContainerControlledLifetimeManager();
        }
    }
}
