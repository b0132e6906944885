using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraraLix.Licensing;
using Kennit.WizardBase;
using LogicNP.CryptoLicensing;
using Xunit;

namespace DraraLix.Tests.Licensing
{
    public class ActivationWizardTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            // Single throws when the name is missing or appears more than once in the tree.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static frmActivationWizard OpenAtSerialStep(ProductLicense license, out WizardControl wizard)
        {
            frmActivationWizard form = new frmActivationWizard(license);
            form.Show();
            // Show raises Load; DoEvents then runs queued messages before any control is read.
            Application.DoEvents();
            wizard = Find<WizardControl>(form, "wcMain");
            // The licence service stand-in refuses the status query, so the wizard keeps Next off.
            Assert.False(wizard.NextButtonEnabled);
            Assert.Contains("This machine's code: ", Find<TextBox>(form, "txtWelcomeMessage").Text);
            // Next is forced on so the test can reach the serial step despite the refused status.
            wizard.NextButtonEnabled = true;
            Find<Button>(form, "btnNext").PerformClick();
            Assert.Equal(1, wizard.CurrentStepIndex);
            return form;
        }

        [Fact]
        public void SerialRefusedByTheServiceShowsTheFailureAtFinish()
        {
            ProductLicense license = new ProductLicense(LicenseStorageMode.ToFile, Path.GetTempFileName(), "<product-code>");
            WizardControl wizard;
            using (frmActivationWizard form = OpenAtSerialStep(license, out wizard))
            {
                TextBox serial = Find<TextBox>(form, "txtSerialNumber");
                serial.Text = "ABCD-1234";
                serial.Focus();
                Find<Button>(form, "btnNext").PerformClick();

                // Pressing Next copies the serial from the box into the licence.
                Assert.Equal("ABCD-1234", license.Serial);
                Assert.Equal(2, wizard.CurrentStepIndex);
                Assert.True(wizard.BackButtonEnabled);
                // After a refused serial, Back stays available and Next stays off.
                Assert.False(wizard.NextButtonEnabled);
                TextBox status = Find<TextBox>(form, "txtStatus");
                Assert.StartsWith("啟動碼失敗：無效的啟動碼", status.Text);

                // The exception details pass through a Replace of two hidden strings, which are empty here.
                Assert.Throws<ArgumentException>(() => Find<Button>(form, "btnFinish").PerformClick());
                // The throw happens after the status text is written, so the message is still
                // checked here.
                Assert.Contains("There was a problem activating your product. Error: 認證尚未啟用或已失效", status.Text);
                Assert.EndsWith("Error Details:" + Environment.NewLine, status.Text);
                // A refused activation never sets the success flag.
                Assert.False(form.IsSuccesfull);
            }
        }

        [Fact]
        public void EmptySerialIsNotASerialAndFailsOnTheLicenceStatus()
        {
            ProductLicense license = new ProductLicense();
            WizardControl wizard;
            using (frmActivationWizard form = OpenAtSerialStep(license, out wizard))
            {
                // Next is pressed with the serial box left empty.
                Find<Button>(form, "btnNext").PerformClick();

                Assert.StartsWith("啟動碼失敗：認證尚未啟用或已失效", Find<TextBox>(form, "txtStatus").Text);
                Assert.False(wizard.NextButtonEnabled);
            }
        }

        [Fact]
        public void LicenceStatusIsRefusedByTheLicenceService()
        {
            ProductLicense license = new ProductLicense(LicenseStorageMode.ToFile, Path.GetTempFileName(), "<product-code>");

            Assert.NotEqual(LicenseStatus.Valid, license.License.Status);
            Assert.Equal("認證尚未啟用或已失效", license.GetStatusDescription(license.License.Status));
            // No licence service is reachable from the tests.
            Assert.False(license.IsLicenseServiceAvailable());
        }
    }
}
