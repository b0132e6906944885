// Stand-in for the service controller program's host: serves one Controller over WCF (net.tcp without
// transport security) at the given address, as the client reaches it (ServiceControlHelper in 016), e.g. the
// DatacollectionServiceEndPoint setting.
using System;
using System.ServiceModel;
using DraraLix.ServiceController.Interfaces;

namespace DraraLix.ServiceController
{
    public sealed class ControllerHost : IDisposable
    {
        private readonly ServiceHost _host;

        public ControllerHost(string address, params string[] services)
        {
            Controller = new Controller(services);
            _host = new ServiceHost(Controller);
            _host.AddServiceEndpoint(typeof(IController), new NetTcpBinding(SecurityMode.None), address);
            _host.Open();
        }

        public Controller Controller { get; private set; }

        public void Dispose()
        {
            _host.Close();
        }
    }
}
