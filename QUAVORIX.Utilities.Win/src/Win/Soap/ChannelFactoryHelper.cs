using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace QUAVORIX.Utilities.Win.Soap
{
    /// <summary>
    /// Creates the client side of a WCF service: net.tcp, or SOAP over http(s). A compressed or
    /// encrypted connection sends its messages through the GZipMessageEncoder.
    /// </summary>
    public static class ChannelFactoryHelper
    {
        public static ChannelFactory<T> CreateChannelFactory<T>(string url, bool compressed, bool encrypted = false)
        {
            Binding binding;
            if (url.StartsWith("net.tcp", StringComparison.OrdinalIgnoreCase))
            {
                binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            }
            else
            {
                HttpTransportBindingElement transport = url.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
                transport.MaxReceivedMessageSize = int.MaxValue;
                transport.MaxBufferSize = int.MaxValue;
                var text = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8) { ReaderQuotas = XmlDictionaryReaderQuotas.Max };
                MessageEncodingBindingElement encoding = compressed || encrypted ? new GZipMessageEncodingBindingElement(text, encrypted) : text;
                binding = new CustomBinding(encoding, transport);
            }
            return new ChannelFactory<T>(binding, new EndpointAddress(url));
        }
    }
}
