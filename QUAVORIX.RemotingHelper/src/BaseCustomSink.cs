using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;

namespace QUAVORIX.RemotingHelper
{
    /// <summary>
    /// A channel sink that works on the request stream before the next sink and on the response
    /// stream after it, on the client and on the server side; derived sinks give the two steps.
    /// </summary>
    public abstract class BaseCustomSink : BaseChannelSinkWithProperties, IClientChannelSink, IServerChannelSink
    {
        internal IClientChannelSink NextClientSink;
        internal IServerChannelSink NextServerSink;

        protected abstract void ProcessRequest(IMessage message, ITransportHeaders headers, ref Stream stream, ref object state);

        protected abstract void ProcessResponse(IMessage message, ITransportHeaders headers, ref Stream stream, object state);

        IClientChannelSink IClientChannelSink.NextChannelSink => NextClientSink;

        IServerChannelSink IServerChannelSink.NextChannelSink => NextServerSink;

        public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            object state = null;
            ProcessRequest(msg, requestHeaders, ref requestStream, ref state);
            NextClientSink.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
            ProcessResponse(null, responseHeaders, ref responseStream, state);
        }

        public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            object state = null;
            ProcessRequest(msg, headers, ref stream, ref state);
            sinkStack.Push(this, state);
            NextClientSink.AsyncProcessRequest(sinkStack, msg, headers, stream);
        }

        public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
        {
            ProcessResponse(null, headers, ref stream, state);
            sinkStack.AsyncProcessResponse(headers, stream);
        }

        public Stream GetRequestStream(IMessage msg, ITransportHeaders headers) => null;

        public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream,
            out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
        {
            object state = null;
            ProcessRequest(requestMsg, requestHeaders, ref requestStream, ref state);
            sinkStack.Push(this, state);
            var processing = NextServerSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
            if (processing == ServerProcessing.Complete)
            {
                if (responseHeaders == null)
                    responseHeaders = new TransportHeaders();
                ProcessResponse(responseMsg, responseHeaders, ref responseStream, state);
            }
            return processing;
        }

        public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
        {
            ProcessResponse(msg, headers, ref stream, state);
            sinkStack.AsyncProcessResponse(msg, headers, stream);
        }

        public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers) => null;
    }
}
