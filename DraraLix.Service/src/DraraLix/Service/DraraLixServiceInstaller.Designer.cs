namespace DraraLix.Service
{
    using System.CodeDom.Compiler;
    using System.ComponentModel.Design;
    using System.ComponentModel;
    using System.Configuration.Install;
    using System.ServiceProcess;

    [System.ComponentModel.RunInstaller(true)]
    public class DraraLixServiceInstaller : System.Configuration.Install.Installer
    {
        public DraraLixServiceInstaller()
        {
            var spi = new ServiceProcessInstaller();
            var si = new ServiceInstaller();
            
            spi.Account = ServiceAccount.LocalSystem;
            spi.Username = null;
            spi.Password = null;
            
            si.DisplayName = "DraraLix Service";
            si.StartType = ServiceStartMode.Manual;
            si.ServiceName = "DraraLix Service";
            si.Description = Strings.ServiceDescription;
            
            this.Installers.Add(spi);
            this.Installers.Add(si);
        }
    }
}
