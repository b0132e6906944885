using System.Windows;
using System.Windows.Controls;
using DraraLix.Common.Helpers;
using DraraLix.Licensing;
using DraraLix.Runtime.Resources;

namespace DraraLix.Runtime.Views
{
    /// <summary>
    /// The runtime licence in the body region: whether it is valid for the runtime, its details and
    /// its activation.
    /// </summary>
    public class LicenseView : UserControl
    {
        public LicenseView(ProductLicense license)
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(20) };
            // The notice appears only without the runtime feature; both buttons are shown either
            // way.
            if (!license.HasPremiumFeature(Features.ScadaRuntimeLicense))
            {
                // The resource text takes the licence's status description as its {0}.
                panel.Children.Add(new TextBlock
                {
                    Text = string.Format(ModuleStrings.licenseMessageLicenseNotValidForScadaRuntime, license.GetStatusDescription(license.License.Status)),
                    TextWrapping = TextWrapping.Wrap
                });
            }

            Button details = new Button { Content = ModuleStrings.screenAboutShowRuntimeLicense, Margin = new Thickness(0, 10, 0, 0) };
            // Each click opens the dialog again; the view keeps no state of its own.
            details.Click += (s, e) => license.ShowLicenseInfo(false);
            panel.Children.Add(details);

            Button activate = new Button { Content = ModuleStrings.screenAboutActivateRuntimeLicense, Margin = new Thickness(0, 10, 0, 0) };
            activate.Click += (s, e) => license.ShowActivationWizard();
            panel.Children.Add(activate);

            Content = panel;
        }
    }
}
