/*
 * Declares a WCF service contract that lets clients check whether a named service is installed,
 * read its status, and start, stop or restart it.
 */
using System.ServiceModel;

namespace DraraLix.ServiceController.Interfaces
{
    /// <summary>
    /// Clients built against this contract namespace must use the same namespace value to match the
    /// service's messages.
    /// </summary>
    [ServiceContract(Namespace = "http://DraraLix/ServiceController")]
    public interface IController
    {
        [OperationContract]
        bool ServiceInstalled(string service);

        [OperationContract]
        string GetStatus(string service);

        [OperationContract]
        bool Start(string service);

        [OperationContract]
        bool Stop(string service);

        [OperationContract]
        bool Restart(string service);
    }
}
