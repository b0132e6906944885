using System.Windows.Controls;
using DraraLix.Licensing;

namespace DraraLix.DataLayer.Actions
{
    /// <summary>
    /// Licence gate of a screen: the feature must be present in the licence, else the screen shows
    /// only that it needs a licence.
    /// </summary>
    internal static class SecureAction
    {
        internal static bool IsFeatureAllowed(ProductLicense license, int feature)
        {
            return license != null && license.License.IsFeaturePresentEx(feature);
        }

        internal static void ShowRegistrationOnly(UserControl view, bool allowed)
        {
            view.Content = new TextBlock { Text = "This function is not part of your licence." };
        }
    }
}
