using System;
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;

namespace QUAVORIX.RemotingHelper
{
    public static class ChannelHelper
    {
        // Load a channel if needed
        // The file Server.exe.config must not contain a <channels> section!
        // This contains binary format and encrypted pre and post format
        public static IChannel CreateClientChannel(string protocol, bool compressed, int timeout)
        {
            return CreateClientChannel(protocol, compressed, timeout, null);
        }


        // Load a channel if needed with a timeout
        // The file Server.exe.config must not contain a <channels> section!
        // This contains binary format and encrypted pre and post format
        public static IChannel CreateClientChannel(string protocol, bool compressed, int timeout, string packetDumpFile)
        {
			// - Parameter
            // protocol: tcp, tcpc, http or httpc, depending on the protocol to be used
            // packetDumpFile: if there is a file ==> packet dump is written
	  
            if (protocol.Contains(":"))
            {
                protocol = protocol.Substring(0, protocol.IndexOf(":", StringComparison.Ordinal));
            }
			
            // A channel with the name has already been picked up
            var channel = ChannelServices.GetChannel(protocol);
            if (channel != null)
            {
                return channel;
            }

            // Generate sink chain
            IClientChannelSinkProvider sinkProvider = new BinaryClientFormatterSinkProvider();

            // Encrypted only
			// Determine the channel
            if (compressed)
            {
                IDictionary properties = new Hashtable();
                properties["customSinkType"] = "QUAVORIX.RemotingHelper.CompressedEncryptionClientSink";
                properties["packetDumpFile"] = packetDumpFile;
                sinkProvider.Next = new CustomClientSinkProvider(properties, new ArrayList());
            }
            IDictionary dictionary = new Hashtable();
            dictionary["port"] = 0;
            dictionary["name"] = protocol;
            if (timeout > 0)
            {
                dictionary["timeout"] = timeout * 1000;			// Milliseconds
            }

            if (protocol.StartsWith("http"))
            {
                channel = new HttpChannel(dictionary, sinkProvider, null);
            }
            else
            {
                channel = new TcpChannel(dictionary, sinkProvider, null);
            }

            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        // Creates a sink chain for server communication
        // Sink Chain: Receive
        //			   (1) Compress, Encrypt
        //			   (2) Format
        // Sink Chain: Transmit
        //             (1) Format
        //             (2) Compress, Encrypt

        public static IChannel CreateServerChannel(int port, string protocol, string packetDumpFile, string bindTo = null)
        {
            var sinks = new ArrayList();
            protocol = protocol.ToLower();
            // Encrypted + format
            if (protocol.EndsWith("c"))
            {
                IDictionary properties = new Hashtable();
                properties["customSinkType"] = "QUAVORIX.RemotingHelper.CompressedEncryptionServerSink";
                properties["packetDumpFile"] = packetDumpFile;
                sinks.Add(new CustomServerSinkProvider(properties, new ArrayList()));
            }
            sinks.Add(new BinaryServerFormatterSinkProvider());

            for (int i = sinks.Count - 1; i > 0; i--)
            {
                ((IServerChannelSinkProvider)sinks[i - 1]).Next = (IServerChannelSinkProvider)sinks[i];
            }
            IServerChannelSinkProvider sinkProvider = (IServerChannelSinkProvider)sinks[0];


            IChannel channel;
            IDictionary dictionary = new Hashtable();
            dictionary["port"] = port;
            dictionary["name"] = protocol;
            // The address to listen on; every address of the machine when none is given.
            if (bindTo != null)
            {
                dictionary["bindTo"] = bindTo;
            }
            if (protocol.StartsWith("http"))
            {
                channel = new HttpChannel(dictionary, null, sinkProvider);
            }
            else
            {
                channel = new TcpChannel(dictionary, null, sinkProvider);
            }
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }
    }
}
