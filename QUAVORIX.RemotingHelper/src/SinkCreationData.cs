/*
 * Data objects handed to custom sink constructors. The base holds the sink provider configuration.
 * The client variant adds the sending channel, URL, remote channel data and dump file path, and
 * the server variant adds the receiving channel and dump file path.
 */
using System.Runtime.Remoting.Channels;

namespace QUAVORIX.RemotingHelper
{
    public class SinkCreationData
    {
        public readonly SinkProviderData ConfigurationData;

        public SinkCreationData(SinkProviderData configurationData)
        {
            ConfigurationData = configurationData;
        }
    }

    public class ClientSinkCreationData : SinkCreationData
    {
        public readonly IChannelSender Channel;
        /// <summary>
        /// A null path tells the compressed encryption sinks not to create a packet log.
        /// </summary>
        public readonly string PacketDumpFile;
        public readonly object RemoteChannelData;
        public readonly string Url;

        public ClientSinkCreationData(SinkProviderData configurationData, IChannelSender channel, string url, object remoteChannelData, string packetDumpFile) : base(configurationData)
        {
            Channel = channel;
            Url = url;
            RemoteChannelData = remoteChannelData;
            PacketDumpFile = packetDumpFile;
        }
    }

    public class ServerSinkCreationData : SinkCreationData
    {
        public readonly IChannelReceiver Channel;
        public readonly string PacketDumpFile;

        public ServerSinkCreationData(SinkProviderData configurationData, IChannelReceiver channel, string packetDumpFile) : base(configurationData)
        {
            Channel = channel;
            PacketDumpFile = packetDumpFile;
        }
    }

}
