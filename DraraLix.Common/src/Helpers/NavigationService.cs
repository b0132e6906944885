using Microsoft.Practices.Prism.Regions;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// Shows a view registered by name in a region of the shell.
    /// </summary>
    public static class NavigationService
    {
        public static void LoadRegionContent(IRegionManager regionManager, string regionName, string viewName)
        {
            regionManager.RequestNavigate(regionName, viewName);
        }
    }
}
