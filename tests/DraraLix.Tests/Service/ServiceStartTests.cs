using System.Diagnostics;
using System.IO;
using Xunit;

namespace DraraLix.Tests.Service
{
    public class ServiceStartTests
    {
        [Fact]
        public void StartUnderMonoServiceIsRefusedAtTheLicenceCheck()
        {
            // The README's start command, in the foreground: Main, ServiceBase.Run, OnStart with the
            // service's app.config, then the licence check, which the licence service stand-in refuses.
            string directory = Path.GetDirectoryName(new System.Uri(typeof(ServiceStartTests).Assembly.CodeBase).LocalPath);
            string log = Path.Combine(directory, "DraraLix.Service.log");
            string lockFile = Path.Combine(Path.GetTempPath(), "DraraLix.Service.test.lock");
            File.Delete(log);
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + lockFile + " -d:" + directory + " -m:DraraLix DraraLix.Service.exe")
            {
                UseShellExecute = false,
                WorkingDirectory = directory
            };
            using (Process service = Process.Start(start))
            {
                Assert.True(service.WaitForExit(30000));
            }

            string text = File.ReadAllText(log);
            Assert.Contains("LicenseException: Licence validation failed, status is: ", text);
            Assert.Contains("DraraLixService.ValidateLicense", text);
            Assert.Contains("DraraLixService.OnStart", text);
            // The service did not stay up, and the controller thread never started.
            Assert.False(File.Exists(lockFile));
            Assert.DoesNotContain("Controller", text);
        }
    }
}
