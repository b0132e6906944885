namespace DraraLix.Actions.DraraLixServiceControllerReference
{
    /// <summary>
    /// Opens a client of the service controller for an endpoint named in the program's
    /// system.serviceModel client section.
    /// </summary>
    internal static class ServiceControlHelper
    {
        internal static ControllerClient GetNewServiceController(string endpointConfigurationName)
        {
            return new ControllerClient(endpointConfigurationName);
        }
    }
}
