/*
 * Trace sink for the deserialized call. For each request it traces stage 2 with the method name
 * and arguments taken from the MethodCall, and for the response it traces stage 3 with the
 * returned method name. It keeps the request headers as state and reads the GUID that
 * TraceBottomLayerServerSink stored there, so stages 2 and 3 share one id with stages 1 and 4.
 */
using System.IO;
using System.Net;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace QUAVORIX.RemotingHelper
{
    // Trace at application level
    public class TraceTopLayerServerSink : BaseCustomSink
    {
        protected override void ProcessRequest(IMessage message, ITransportHeaders headers, ref Stream stream, ref object state)
        {
            if (headers == null)
            {
                return;
            }
            // Get connection information
            var ConnectionId = (long) headers["__ConnectionId"];
            var IPAddress = (IPAddress) headers["__IPAddress"];
            var RequestUri = (string) headers["__RequestUri"];

            // Save trace information as state
            state = headers;

            // Extract RPC Call
            var methodCall = ((MethodCall) message).MethodName;
            // The cast to MethodCall requires the message to be deserialized already, and the
            // arguments go to the trace unchanged.
            var args = ((MethodCall) message).Args;

            // This is null when TraceBottomLayerServerSink has not run first, since only that sink
            // sets GUID.
            var guid = (string) ((ITransportHeaders) state)["GUID"];
            RemotingTrace.Trace(IPAddress, ConnectionId, guid, "I", 2, RequestUri, methodCall, args);
        }

        protected override void ProcessResponse(IMessage message, ITransportHeaders headers, ref Stream stream, object state)
        {
            if (message == null)
            {
                return;
            }
            // Determine return message (includes the name of the remote call)
            var methodName = ((ReturnMessage) message).MethodName;
            var ConnectionId = (long) ((ITransportHeaders) state)["__ConnectionId"];
            var IPAddress = (IPAddress) ((ITransportHeaders) state)["__IPAddress"];
            var RequestUri = (string) ((ITransportHeaders) state)["__RequestUri"];
            var guid = (string) ((ITransportHeaders) state)["GUID"];

            // Lower part of "Outgoing package"
            RemotingTrace.Trace(IPAddress, ConnectionId, guid, "O", 3, RequestUri, methodName, null);
        }

    }
}
