using Microsoft.Practices.Prism.PubSubEvents;

namespace DraraLix.Helpers
{
    /// <summary>An OPC message for the client's log, with the icon it shows.</summary>
    public class DeviceOpcLoggingAppEvent : PubSubEvent<DeviceOpcLoggingAppEventArgs>
    {
    }

    public class DeviceOpcLoggingAppEventArgs
    {
        public string OpcMessage { get; set; }

        public string LoggingIconSource { get; set; }
    }
}
