namespace DraraLix.Actions.DraraLixServiceControllerReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    
    /// <summary>
    /// Definition of the service controller
    /// </summary>
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://DraraLix/ServiceController", ConfigurationName="DraraLixServiceControllerReference.IController")]
    public interface IController
    {
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/ServiceInstalled", ReplyAction="http://DraraLix/ServiceController/IController/ServiceInstalledResponse")]
        bool ServiceInstalled(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/ServiceInstalled", ReplyAction="http://DraraLix/ServiceController/IController/ServiceInstalledResponse")]
        System.Threading.Tasks.Task<bool> ServiceInstalledAsync(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/GetStatus", ReplyAction="http://DraraLix/ServiceController/IController/GetStatusResponse")]
        string GetStatus(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/GetStatus", ReplyAction="http://DraraLix/ServiceController/IController/GetStatusResponse")]
        System.Threading.Tasks.Task<string> GetStatusAsync(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Start", ReplyAction="http://DraraLix/ServiceController/IController/StartResponse")]
        bool Start(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Start", ReplyAction="http://DraraLix/ServiceController/IController/StartResponse")]
        System.Threading.Tasks.Task<bool> StartAsync(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Stop", ReplyAction="http://DraraLix/ServiceController/IController/StopResponse")]
        bool Stop(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Stop", ReplyAction="http://DraraLix/ServiceController/IController/StopResponse")]
        System.Threading.Tasks.Task<bool> StopAsync(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Restart", ReplyAction="http://DraraLix/ServiceController/IController/RestartResponse")]
        bool Restart(string service);
        
        [OperationContractAttribute(Action="http://DraraLix/ServiceController/IController/Restart", ReplyAction="http://DraraLix/ServiceController/IController/RestartResponse")]
        System.Threading.Tasks.Task<bool> RestartAsync(string service);
    }
}
