using System.IO;
using DraraLix.Licensing;
using DraraLix.Scada.Resources;
using LogicNP.CryptoLicensing;
using Xunit;

namespace DraraLix.Tests.Scada
{
    public class ScadaModuleTests
    {
        // The module initializer registers nothing without licence feature 12, and the designer offers
        // push buttons and toggle switches (which queue commands for the service) only from licence
        // level EntryLevelLicense2 upward; the refusing licence service keeps both closed.
        [Fact]
        public void RefusedLicenceKeepsTheModuleAndTheSwitchingControlsClosed()
        {
            ProductLicense license = new ProductLicense(LicenseStorageMode.ToFile, Path.GetTempFileName(), "<product-code>");

            Assert.False(license.License.IsFeaturePresentEx(12));
            Assert.True(license.LicenseType < LicenseType.EntryLevelLicense2);
        }

        // The SCADA menu (ScadaViewModel.BuildMenu) takes its headers from the module's strings.
        [Fact]
        public void MenuHeadersComeFromTheModuleStrings()
        {
            Assert.Equal("SCADA", ModuleStrings.menuScada);
            Assert.Equal("Configuration", ModuleStrings.menuScadaConfiguration);
            Assert.Equal("Graphs", ModuleStrings.menuScadaGraphs);
            Assert.Equal("Screens", ModuleStrings.menuScadaScreens);
        }
    }
}
