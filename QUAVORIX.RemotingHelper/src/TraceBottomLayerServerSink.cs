/*
 * Trace sink for each request: it reads the connection id, client address and URI from the
 * transport headers, stamps a new GUID into them and traces stage 1. For the response it traces
 * stage 4 with the returned method name. TraceTopLayerServerSink reads that GUID, so this sink
 * must run before it on the request path.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace QUAVORIX.RemotingHelper
{
    // Trace at protocol level
    public class TraceBottomLayerServerSink : BaseCustomSink
    {
        protected override void ProcessRequest(IMessage message, ITransportHeaders headers, ref Stream stream, ref object state)
        {
            // Return if no headers
            if (headers == null)
            {
                return;
            }
            // Get connection information
            var ConnectionId = (long) headers["__ConnectionId"];
            var IPAddress = (IPAddress) headers["__IPAddress"];
            var RequestUri = (string) headers["__RequestUri"];

            // Save trace information
            state = headers;
            // A 32-character uppercase hex string with no dashes, which ties together the trace
            // stages of one call.
            var guid = Guid.NewGuid().ToString("N").ToUpper();
            ((ITransportHeaders)state)["GUID"] = guid;
            RemotingTrace.Trace(IPAddress, ConnectionId, guid, "I", 1, RequestUri, null, null);
        }

        protected override void ProcessResponse(IMessage message, ITransportHeaders headers, ref Stream stream, object state)
        {
            if (message == null)
            {
                return;
            }

            // Get methodname (Returnmessages contain the remoting method)
            var methodName = ((ReturnMessage) message).MethodName;
            // Connection data comes from the request headers kept in state, not from the response
            // headers.
            var ConnectionId = (long) ((ITransportHeaders)state)["__ConnectionId"];
            var IPAddress = (IPAddress) ((ITransportHeaders)state)["__IPAddress"];
            var RequestUri = (string) ((ITransportHeaders)state)["__RequestUri"];
            var guid = (string)((ITransportHeaders)state)["GUID"];

            RemotingTrace.Trace(IPAddress, ConnectionId, guid, "O", 4, RequestUri, methodName, null);
        }

    }
}
