using DraraLix.Runtime.Interfaces;

namespace DraraLix.Runtime
{
    /// <summary>
    /// Whether the view model has loaded its content (the database holds a configuration).
    /// </summary>
    internal static class ContentNotLoadedConverter
    {
        public static bool GetIsContentLoaded(IRuntimeViewModel viewModel)
        {
            return viewModel != null && viewModel.Loaded;
        }
    }
}
