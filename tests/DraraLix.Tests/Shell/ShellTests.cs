using System;
using DraraLix.Common.Events;
using DraraLix.Licensing;
using LogicNP.CryptoLicensing;
using Microsoft.Practices.Prism.PubSubEvents;
using Xunit;

namespace DraraLix.Tests.Shell
{
    public class ShellTests
    {
        private enum Feature
        {
            EnergyManagement = 10,
            PowerQuality = 11,
            Scada = 12,
            LoadControl = 13,
            JobScheduling = 15,
            Actions = 21,
        }

        [Fact]
        public void AnErrorPublishedWithItsTitleReachesTheShellsErrorHandler()
        {
            IEventAggregator ag = new EventAggregator();
            Exception shown = null;
            Action<Exception> shellHandler = exception => shown = exception;
            ag.GetEvent<ErrorEvent>().Subscribe(shellHandler);

            InvalidOperationException cause = new InvalidOperationException("db down");
            ag.GetEvent<ErrorEvent>().Publish("Loading the data failed.", cause);

            Assert.Equal("Loading the data failed.", shown.Message);
            Assert.Same(cause, shown.InnerException);
        }

        [Fact]
        public void WithoutAValidatedLicenceNoPremiumMenuIsGrantedAndTheTitleIsNotATrial()
        {
            ProductLicense license = new ProductLicense(LicenseStorageMode.ToFile, "DraraLix_Client.license", string.Empty);

            foreach (Feature feature in Enum.GetValues(typeof(Feature)))
                Assert.False(license.HasPremiumFeature(feature));
            Assert.False(license.IsTrial());
            Assert.Equal(string.Empty, license.GetPremiumFeaturesString());
        }
    }
}
