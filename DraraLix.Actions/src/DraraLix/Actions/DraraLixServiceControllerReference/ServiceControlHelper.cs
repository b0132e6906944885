using System.ServiceModel;

namespace DraraLix.Actions.DraraLixServiceControllerReference
{
    /// <summary>
    /// Opens a client of the service controller at the given endpoint address (net.tcp, on this
    /// machine, without transport security).
    /// </summary>
    internal static class ServiceControlHelper
    {
        internal static ControllerClient GetNewServiceController(string endpointAddress)
        {
            return new ControllerClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress(endpointAddress));
        }
    }
}
