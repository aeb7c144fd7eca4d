using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;

namespace QUAVORIX.RemotingHelper
{
    /// <summary>
    /// Creates the server sink named by the "customSinkType" property and links it before the next
    /// provider's sink.
    /// </summary>
    public class CustomServerSinkProvider : IServerChannelSinkProvider
    {
        private readonly Type sinkType;
        private readonly string packetDumpFile;
        private readonly SinkProviderData configurationData;

        public CustomServerSinkProvider(IDictionary properties, ICollection providerData)
        {
            sinkType = Type.GetType((string)properties["customSinkType"], true);
            packetDumpFile = (string)properties["packetDumpFile"];
            configurationData = providerData?.OfType<SinkProviderData>().FirstOrDefault();
        }

        public IServerChannelSinkProvider Next { get; set; }

        public void GetChannelData(IChannelDataStore channelData)
        {
        }

        public IServerChannelSink CreateSink(IChannelReceiver channel)
        {
            var sink = CreateCustomSink(sinkType, new ServerSinkCreationData(configurationData, channel, packetDumpFile));
            sink.NextServerSink = Next?.CreateSink(channel);
            return sink;
        }

        /// <summary>
        /// Uses the sink's constructor that takes the creation data, else its constructor without
        /// parameters.
        /// </summary>
        internal static BaseCustomSink CreateCustomSink(Type type, SinkCreationData data)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var withData = type.GetConstructor(flags, null, new[] { data.GetType() }, null);
            return (BaseCustomSink)(withData != null ? withData.Invoke(new object[] { data }) : Activator.CreateInstance(type, true));
        }
    }
}
