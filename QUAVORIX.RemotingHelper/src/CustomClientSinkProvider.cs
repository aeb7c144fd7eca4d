using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;

namespace QUAVORIX.RemotingHelper
{
    /// <summary>
    /// Creates the client sink named by the "customSinkType" property, giving it its creation data
    /// when it has a constructor for it, and links it before the next provider's sink.
    /// </summary>
    public class CustomClientSinkProvider : IClientChannelSinkProvider
    {
        private readonly Type sinkType;
        private readonly string packetDumpFile;
        private readonly SinkProviderData configurationData;

        public CustomClientSinkProvider(IDictionary properties, ICollection providerData)
        {
            sinkType = Type.GetType((string)properties["customSinkType"], true);
            packetDumpFile = (string)properties["packetDumpFile"];
            configurationData = providerData?.OfType<SinkProviderData>().FirstOrDefault();
        }

        public IClientChannelSinkProvider Next { get; set; }

        public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
        {
            var sink = CustomServerSinkProvider.CreateCustomSink(sinkType,
                new ClientSinkCreationData(configurationData, channel, url, remoteChannelData, packetDumpFile));
            sink.NextClientSink = Next?.CreateSink(channel, url, remoteChannelData);
            return sink;
        }
    }
}
