using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace QUAVORIX.Utilities.Win.Dbg
{
    /// <summary>
    /// Endpoint behaviour that puts a DebugValidationMessageInspector on the client and the service side.
    /// </summary>
    public class DebugValidationBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.ClientMessageInspectors.Add(new DebugValidationMessageInspector());
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new DebugValidationMessageInspector());
        }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
