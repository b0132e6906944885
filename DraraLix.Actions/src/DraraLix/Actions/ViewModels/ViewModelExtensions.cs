using System.ComponentModel;

namespace DraraLix.Resources.Extensions
{
    /// <summary>
    /// True while a designer shows the view model, as ValidatingViewModel.IsInDesignMode decides it.
    /// </summary>
    internal static class ViewModelExtensions
    {
        internal static bool DesignMode(this object viewModel)
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
    }
}
